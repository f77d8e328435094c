/*
 * Declares an empty application class that adds nothing to its Application base.
 */
using System.Windows;

namespace A8WpfConcertTickets
{
    public class App : Application
    {

    }
}
