/*
 * Column metadata whose current row is supplied through the write-only CurrentRow.
 */
using System.Data;
using AlvaLix.Entities;
using AlvaLix.Services;

namespace AlvaLix.Entities
{
    public interface IColumnInfo
    {
        DataRow CurrentRow { set; }
        string Name { get; }
        bool IsNecessary { get; }
    }
}
