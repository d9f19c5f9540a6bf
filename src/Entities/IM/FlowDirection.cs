/*
 * Two traffic directions, Up and Down; an unset value reads as Up.
 */
namespace SylaDor.Entities.IM
{
    public enum FlowDirection
    {
        Up,
        Down
    }
}
