/*
 * A serializable Unit that adds no members of its own.
 */
using System;

[Serializable]
public class Hero : Unit
{
}
