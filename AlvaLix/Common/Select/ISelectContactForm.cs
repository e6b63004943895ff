/*
 * A modal picker shown with initial values; its results and any error text are read afterwards,
 * and Conditions can be set.
 */
using System.Windows.Forms;
using System.Collections;

namespace AlvaLix.Common.Select
{
    public interface ISelectContactForm
    {

        DialogResult ShowDialog(IWin32Window owner, IList initValues);

        IList GetResults(ref string errMsg);

        DialogResult DialogResult { get; }

        FilterConditions Conditions { get; set; }
    }
}
