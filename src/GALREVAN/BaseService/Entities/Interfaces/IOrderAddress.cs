namespace GALREVAN.BaseService.Entities.Interfaces
{
    /// <summary>
    /// An address attached to an order; nothing calls a member through it.
    /// </summary>
    public interface IOrderAddress
    {
    }
}
