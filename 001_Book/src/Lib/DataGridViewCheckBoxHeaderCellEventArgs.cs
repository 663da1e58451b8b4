/*
 * Event data for a header checkbox click, carrying the checkbox's checked state after the click as
 * a read-only flag.
 */
using System;

namespace Book.Lib
{
    public class DataGridViewCheckBoxHeaderCellEventArgs : EventArgs
    {

        private bool _bChecked;
        //Constructor
        public DataGridViewCheckBoxHeaderCellEventArgs(bool bChecked)
        {
            _bChecked = bChecked;
        }
        //checked property
        public bool Checked { get { return _bChecked; } }

    }
}
