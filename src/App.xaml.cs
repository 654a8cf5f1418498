using System.Windows;

namespace AsystentDyrektora
{
    public partial class App : Application
    {
    }
}
