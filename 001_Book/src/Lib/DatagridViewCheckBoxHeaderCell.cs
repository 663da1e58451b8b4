/*
 * Delegate type for header checkbox clicks; its event args carry the new checked state.
 */
using System.Windows.Forms;

namespace Book.Lib
{
    public delegate void CheckBoxClickedHandler(object sender, DataGridViewCheckBoxHeaderCellEventArgs e);
}
