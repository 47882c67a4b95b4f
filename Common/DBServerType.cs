/*
 * The three server kinds; SQLServer is 0, so it is the default value.
 */
namespace Common
{
    public enum DBServerType
    {
        SQLServer,
        Oracle,
        MySql,
    }
}
