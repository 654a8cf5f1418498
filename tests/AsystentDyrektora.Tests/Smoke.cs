using AsystentDyrektora.ViewModel;
using DomainModel;
using System.Collections.Generic;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void Counter()
    {
        var vm = new CategoryNotificationViewModel(new CategoryNotification());
        vm.SetNotifications(new List<int> { 1, 2 });
        Assert.Equal(2, vm.SignalCounter);
    }
}
