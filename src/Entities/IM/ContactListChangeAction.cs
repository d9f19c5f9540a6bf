/*
 * Names contact list edits; Add is zero, so an unset value reads as Add.
 */
namespace SylaDor.Entities.IM
{
    public enum ContactListChangeAction
    {
        Add,
        Remove,
        Block,
        Unblock,
        Edit
    }
}
