/*
 * Constraint kinds; values follow declaration order, so inserting a member renumbers later ones.
 */
namespace Common
{
    public enum ConstraintType
    {
        PRIMARY_KEY,
        UNIQUE,
        FOREIGN_KEY,
        CHECK,
        DEFAULT
    }
}
