/*
 * Implements IBrowser as a plain file picker. Each read of FileName shows an OpenFileDialog and
 * returns the path the user picks. The setters of all three properties discard their value.
 */
#region using directives

using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Design;

using System.Windows.Forms.Design;
using VALRETECControls;
using Common;

#endregion

namespace Clearly
{
    /// <summary>
    /// Value and ObjectType do nothing here; the file dialog is reached through FileName.
    /// </summary>
    public class OpenFileBrowser : IBrowser 
    {
        #region IBrowser Members

        public ArrayList Value
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public DBObjectType ObjectType
        {
            get
            {
                return default(DBObjectType);
            }
            set
            {
            }
        }

        public string FileName
        {
            get
            {
                // Every read builds and shows a fresh modal dialog, so reading the property twice
                // asks the user twice.
                OpenFileDialog ofd = new OpenFileDialog();
                string fileName = String.Empty;
                ofd.Filter = "All files (*.*)|*.*";
                ofd.FilterIndex = 2;
                ofd.RestoreDirectory = true;
                // Any result other than OK, such as Cancel, returns String.Empty.
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    fileName = ofd.FileName;
                }
                return fileName;
            }
            set
            {
            }
        } 

        #endregion

    }
}
