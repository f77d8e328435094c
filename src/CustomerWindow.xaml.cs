/*
 * Keeps a customer list in memory, shows it in a read-only grid and edits it from the text boxes.
 * Selecting a row copies its cells into the boxes, and Find looks up one entry by ID or by phone,
 * depending on the checked radio button. Add, Modify and Delete first pass allInputFieldsAreOK,
 * then change the list and call clearAndPopulate so the grid shows it. The field match carries
 * each lookup result from customerIfFound to btnFind_Click.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace A8WpfConcertTickets
{
    /// <summary>
    /// A value type, so a lookup that finds nothing yields a default Customer with ID 0 and null
    /// strings, which customerIfFound relies on.
    /// </summary>
    internal struct Customer

    {
        private int id;
        private string firstName;
        private string lastName;
        private string address;
        private string phoneNumber;

        public int ID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Address { get; set; }
        public string PhoneNumber { get; set; }
    }

    /// <summary>
    /// Interaction logic for CustomerWindow.xaml
    /// </summary>
    public partial class CustomerWindow : Window
    {
        private List<Customer> customers = new List<Customer>();

        /// <summary>
        /// Set only by customerIfFound and read by btnFind_Click right after; it keeps the last
        /// result, including a default value after a miss.
        /// </summary>
        private Customer match;

        public CustomerWindow()
        {
            InitializeComponent();

            customers.Add(new Customer { ID = 10, FirstName = "Jane", LastName = "Sample", Address = "1 Example St., Sampletown, ON", PhoneNumber = "555-010-0001" });
            customers.Add(new Customer { ID = 11, FirstName = "John", LastName = "Example", Address = "2 Example St., Sampletown, ON", PhoneNumber = "555-010-0002" });
            customers.Add(new Customer { ID = 12, FirstName = "Mary", LastName = "Placeholder", Address = "3 Example St., Sampletown, ON", PhoneNumber = "555-010-0003" });
            customers.Add(new Customer { ID = 13, FirstName = "Alex", LastName = "Testperson", Address = "4 Example St., Sampletown, QC", PhoneNumber = "555-010-0004" });

            clearAndPopulate();


        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A text box's Text starts as an empty string, not null, so phone search is always
            // selected on load, and rdoPhoneNo_Checked then makes the ID box read-only.
            if (txtPhoneNo.Text != null)
            {
                rdoPhoneNo.IsChecked = true;
            }
        }
        private void dgdCustomerList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;

            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                // ContainerFromItem gives null when the row has no generated container, and then
                // nothing is copied.
                var row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromItem(e.AddedItems[0]);
                if (row != null)
                {
                    var cellsPresenter = GetVisualChild<System.Windows.Controls.Primitives.DataGridCellsPresenter>(row);

                    // Cell indexes map to the boxes as 0 ID, 1 first name, 2 last name, 3 address,
                    // 4 phone number; each cell's content is read as the TextBlock it shows.
                    DataGridCell cell0 = cellsPresenter.ItemContainerGenerator.ContainerFromIndex(0) as DataGridCell;
                    if (cell0 != null)
                        txtCustomerID.Text = ((System.Windows.Controls.TextBlock)cell0.Content).Text;

                    DataGridCell cell4 = cellsPresenter.ItemContainerGenerator.ContainerFromIndex(4) as DataGridCell;
                    if (cell4 != null)
                        txtPhoneNo.Text = ((System.Windows.Controls.TextBlock)cell4.Content).Text;

                    DataGridCell cell1 = cellsPresenter.ItemContainerGenerator.ContainerFromIndex(1) as DataGridCell;
                    if (cell1 != null)
                        txtFirstName.Text = ((System.Windows.Controls.TextBlock)cell1.Content).Text;

                    DataGridCell cell2 = cellsPresenter.ItemContainerGenerator.ContainerFromIndex(2) as DataGridCell;
                    if (cell2 != null)
                        txtLastName.Text = ((System.Windows.Controls.TextBlock)cell2.Content).Text;

                    DataGridCell cell3 = cellsPresenter.ItemContainerGenerator.ContainerFromIndex(3) as DataGridCell;
                    if (cell3 != null)
                        txtAddress.Text = ((System.Windows.Controls.TextBlock)cell3.Content).Text;
                }
            }
        }

        /// <summary>
        /// Depth-first search: each child is tested, then its own descendants, before the next
        /// sibling, so the first T in that order is returned, or null if none exists.
        /// </summary>
        private static T GetVisualChild<T>(System.Windows.Media.Visual parent) where T : System.Windows.Media.Visual
        {
            T child = default(T);
            int numChildren = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < numChildren; i++)
            {
                var v = (System.Windows.Media.Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;

                if (child == null)
                    child = GetVisualChild<T>(v);

                if (child != null)
                    break;

            }
            return child;
        }
        private void btnFind_Click(object sender, RoutedEventArgs e)
        {
            // find the record
            bool recordFound = customerIfFound();


            if (recordFound)
            {
                txtCustomerID.Text = Convert.ToString(match.ID);
                txtPhoneNo.Text = match.PhoneNumber;
                txtFirstName.Text = match.FirstName;
                txtLastName.Text = match.LastName;
                txtAddress.Text = match.Address;
            }
            else
            {
                // customerIfFound has already shown a message box for a bad ID or unknown phone
                // number; the status line names whichever key box has text, checking the ID box
                // first.
                if (!string.IsNullOrEmpty(txtCustomerID.Text))
                {
                    lblStatus.Content = "The record for " + txtCustomerID.Text + " was not found";
                }
                else if (!string.IsNullOrEmpty(txtPhoneNo.Text))
                {
                    lblStatus.Content = "The record for " + txtPhoneNo.Text + " was not found";
                }
            }
        }


        /// <summary>
        /// Searches by the checked radio button; with neither checked it returns false without
        /// touching match.
        /// </summary>
        private bool customerIfFound()
        {
            if (rdoCustomerID.IsChecked == true)
            {
                int customerIDValue;

                bool resultOK = int.TryParse(txtCustomerID.Text, out customerIDValue);


                if (resultOK)
                {
                    // For example, ID text 12 finds Mary's entry and the test below gives true; 99
                    // returns default(Customer), whose null phone number gives false.
                    match = this.customers.Find(c => c.ID == customerIDValue);
                }
                else
                {
                    MessageBox.Show("Sorry the customer ID field contain invalid value");
                    return false;
                }

                // Every entry has a phone number, so a null one is how a miss is detected.
                if (match.PhoneNumber != null)
                    return true;
                else
                {
                    return false;
                }
            }
            else if (rdoPhoneNo.IsChecked == true)
            {
                // Exact, case-sensitive comparison of the whole phone string; a miss leaves
                // PhoneNumber null.
                match = this.customers.Find(c => c.PhoneNumber == txtPhoneNo.Text);
                if (match.PhoneNumber != null)
                    return true;
                else
                {
                    MessageBox.Show(string.Format("Sorry the record for a phone number {0} is not found!", txtPhoneNo.Text));
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// No check for an existing ID is made, so the same ID can appear twice, and Modify and
        /// Delete later act on all such entries.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            if (this.allInputFieldsAreOK())
            {
                // CustomerID is required and has to be a valid number


                customers.Add(new Customer
                {
                    ID = Convert.ToInt32(txtCustomerID.Text),

                    FirstName = txtFirstName.Text,
                    LastName = txtLastName.Text,
                    Address = txtAddress.Text,
                    PhoneNumber = txtPhoneNo.Text
                }
                 );
                // clear the datagrid
                clearAndPopulate();

                // on the status bar add the information message
                lblStatus.Content = "Your new recored has been addedd successfully";
            }


        }

        /// <summary>
        /// Replaces every entry with the typed ID by one entry appended at the end, so a modified
        /// row moves to the bottom; with no such ID this acts as an add.
        /// </summary>
        private void btnModify_Click(object sender, RoutedEventArgs e)
        {
            if (this.allInputFieldsAreOK())
            {
                customers.RemoveAll(tmpCustomer => tmpCustomer.ID == Convert.ToInt32(txtCustomerID.Text));

                customers.Add(new Customer
                {
                    ID = Convert.ToInt32(txtCustomerID.Text),

                    FirstName = txtFirstName.Text,
                    LastName = txtLastName.Text,
                    Address = txtAddress.Text,
                    PhoneNumber = txtPhoneNo.Text


                }
                 );
                // clear the datagrid
                clearAndPopulate();

                // on the status bar add the information message
                lblStatus.Content = "Your new recored has been modified successfully";
            }
        }
        /// <summary>
        /// Both checks always run, so two message boxes can appear in turn; the ID must parse as an
        /// int, which also rejects empty text, so Convert.ToInt32 in the callers gets parseable
        /// text.
        /// </summary>
        private Boolean allInputFieldsAreOK()
        {
            Boolean result = true;
            // testing customer ID
            int customerId;
            bool resultOK = int.TryParse(txtCustomerID.Text, out customerId);

            if (!(txtCustomerID.Text != null && txtCustomerID.Text != String.Empty && resultOK))
            {

                MessageBox.Show("Please CustomerID is required and it has to be a valid number!");
                result = false;
            }

            if (txtPhoneNo.Text == null || txtPhoneNo.Text == String.Empty)
            {
                MessageBox.Show("Please phone number is required!");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Removes every entry with the typed ID; a phone number is still required by the shared
        /// check, and the status message is set whether or not anything matched.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (this.allInputFieldsAreOK())
            {
                customers.RemoveAll(tmpCustomer => tmpCustomer.ID == Convert.ToInt32(txtCustomerID.Text));
                // clear the datagrid

                clearAndPopulate();

                // on the status bar add the information message
                lblStatus.Content = "Your recored has been removed Permanently";
            }
        }

        /// <summary>
        /// Empties only the text boxes; the grid selection, status line and search mode stay as
        /// they are.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            txtCustomerID.Clear();
            txtFirstName.Clear();
            txtLastName.Clear();
            txtPhoneNo.Clear();
            txtAddress.Clear();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Clearing ItemsSource first makes the grid rebuild its rows, since a List raises no
        /// change notifications and reassigning the same reference would not refresh it.
        /// </summary>
        private void clearAndPopulate()
        {
            dgdCustomerList.ItemsSource = null;
            dgdCustomerList.ItemsSource = customers;
        }

        /// <summary>
        /// Makes the ID the only editable key and clears the phone box, so btnFind_Click's
        /// not-found message names the ID.
        /// </summary>
        private void rdoCustomerID_Checked(object sender, RoutedEventArgs e)
        {
            txtCustomerID.IsReadOnly = false;

            txtPhoneNo.IsReadOnly = true;
            txtPhoneNo.Text = "";
        }

        /// <summary>
        /// Mirror of rdoCustomerID_Checked for phone search; clearing the ID box keeps it out of
        /// the not-found message.
        /// </summary>
        private void rdoPhoneNo_Checked(object sender, RoutedEventArgs e)
        {
            txtCustomerID.IsReadOnly = true;

            txtPhoneNo.IsReadOnly = false;
            txtCustomerID.Text = "";
        }
    }
}
