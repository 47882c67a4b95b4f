namespace LorbeNia.DBTyp.Forms
{
    /// <summary>
    /// The document windows the main window hosts; each tells the main window its kind.
    /// </summary>
    public class DBSchemaCompare : VALRETECFormBase
    {
    }

    public class DBDataCompare : VALRETECFormBase
    {
    }

    public class DBDependency : VALRETECFormBase
    {
    }

    public class DBFullTextSearch : VALRETECFormBase
    {
    }
}
