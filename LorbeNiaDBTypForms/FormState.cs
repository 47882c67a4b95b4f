namespace LorbeNia.DBTyp.Forms
{
    /// <summary>
    /// The state of a document window that the main window's commands follow.
    /// </summary>
    public enum FormState
    {
    }
}
