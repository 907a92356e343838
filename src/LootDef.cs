using System;

[Serializable]
public class LootDef
{
}
