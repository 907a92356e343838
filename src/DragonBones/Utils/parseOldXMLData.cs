/*
 * Declares a class with only an empty constructor and no other members.
 */
using Com.Viperstudio.Geom;
using DragonBones;
using DragonBones.Objects;

namespace DragonBones.Utils
{
    public class parseOldXMLData
    {
        public parseOldXMLData()
        {
        }
    }
}
