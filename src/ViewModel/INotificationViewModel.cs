namespace TwojAsystent.ViewModel
{
    public interface INotificationViewModel
    {
        int SignalCounter { get; }

        void AddLoadedItemsToDisplayed();
    }
}
