/*
 * Kinds of form, with SchemaCompare as 0 and so the default value.
 */
namespace Common
{
    public enum FormType
    {
        SchemaCompare,
        DataCompare,
        DependencyLookup,
        FullTextSearch
    }
}
