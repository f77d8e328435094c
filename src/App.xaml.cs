/*
 * Declares an empty application class that adds nothing to its Application base.
 */
using System.Windows;

namespace A8WpfConcertTickets
{
    public partial class App : Application
    {

    }
}
