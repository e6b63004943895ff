/*
 * Seven colour scheme choices: the system colours plus three 2003-style and three 2007-style
 * palettes.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace AlvaLix.Components.Panel.NavigationPane.Design
{
    internal enum ColorTables
    {
        SystemColor,
        Office2003Blue,
        Office2003Olive,
        Office2003Silver,
        Office2007Blue,
        Office2007Black,
        Office2007Silver
    }
}
