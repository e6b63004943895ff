/*
 * Copies a position's id, name, level and access flag from a PositionS record. A static dictionary
 * keyed by position id lets positions be looked up by id. The constructor does not add the new
 * position to it.
 */
using System.Collections.Generic;
using AlvaLix.Xmpp.Protocol.Iq.Structure;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 职位
    /// </summary>
    public class Position : IPosition
    {
        private static Dictionary<long, IPosition> all = new Dictionary<long, IPosition>();

        public static Dictionary<long, IPosition> All
        {
            get { return all; }
        }

        public Position(PositionS obj)
        {
            Id = obj.Id;
            Name = obj.Name;
            Level = obj.Level;
            AllowAccess = obj.AllowAccess;
        }

        public long Id { get; set; }

        public string Name { get; set; }

        public int Level { get; set; }

        public bool AllowAccess { get; set; }
    }
}
