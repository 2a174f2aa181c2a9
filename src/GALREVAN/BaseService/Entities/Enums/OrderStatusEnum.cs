namespace GALREVAN.BaseService.Entities.Enums
{
    public enum OrderStatusEnum
    {
        /// <summary>
        /// Zero is the enum default, so an order with no status set reads as undefined.
        /// </summary>
        Undefined = 0
    }
}
