/*
 * Declares an empty base class for entities, with no members.
 */
namespace GALREVAN.Framework.Entities
{
    public class BaseEntity
    {
    }
}
