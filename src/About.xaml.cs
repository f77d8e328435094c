using System;
using System.Windows;
using System.Windows.Controls;

namespace A8WpfConcertTickets
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
            lblVersion.Content = "Version 1.0.0";
            lblCopyRight.Content = "Copyright ©  2016";
        }




        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();

        }
    }
}
