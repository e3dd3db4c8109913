/*
 * Callbacks for contact items that are added, changed or removed; only the removal callback
 * receives no item.
 */
namespace OutlookAccessLib
{
    public interface IPhoneNumListContactEvents
    {
        #region methods
        void ItemAdd(object item);

        void ItemChange(object item);
        void ItemRemove();
        #endregion
    }
}
