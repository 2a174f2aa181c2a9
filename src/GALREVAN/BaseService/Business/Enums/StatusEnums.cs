/*
 * Two status values: active is a single set bit, deactive is zero.
 */
namespace GALREVAN.BaseService.Business.Enums
{
    public enum StatusEnums
    {
        /// <summary>
        /// Binary literal equal to 64, with only bit 6 set.
        /// </summary>
        IsActive = 0b01000000,
        IsDeactive = 0
    }
}
