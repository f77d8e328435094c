/*
 * Runs a concert ticket sale form: the user enters a ticket count and picks a seat section, whose
 * radio handler fills in the per-ticket price. The Calculate menu checks these inputs, works out
 * subtotal, 13% HST and total, and shows them. It then inserts a CustomerSale row through LINQ to
 * SQL and reloads the grid from the CustomerSales table. connectToDB builds a new DataContext on
 * each call and keeps it in the shared db field, which saveFormInput later uses for SubmitChanges.
 * checkTransaction sets transIsCompleted and the save menu's enabled state, and the save handler
 * reads the flag; menu hover handlers swap the status bar text and restore "Ready" on leave.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;


namespace A8WpfConcertTickets
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Class Variables
        /// <summary>
        /// Set to today's date by mnuCalculate_Click before saveFormInput copies it into SaleDate,
        /// so a save outside that path would use the last calculated date, or DateTime.MinValue if
        /// none.
        /// </summary>
        DateTime currentDate;
        /// <summary>
        /// Holds the last chosen section name between saves; saveFormInput overwrites it only when
        /// one of the four radio buttons is checked.
        /// </summary>
        String seatSection;
        /// <summary>
        /// One TextBlock is reused for every status message; setStatusBar only changes its text and
        /// puts it back into the status bar.
        /// </summary>
        TextBlock staTextBlock = new TextBlock();
        /// <summary>
        /// The context most recently created by connectToDB; each new call disposes the previous
        /// one, so tables taken from an older call belong to a disposed context.
        /// </summary>
        System.Data.Linq.DataContext db = null;
        /// <summary>
        /// Written only by checkTransaction and read by mnuSaveSalesTrans_Click to decide whether
        /// to reload the grid.
        /// </summary>
        Boolean transIsCompleted = false;
        #endregion
        public MainWindow()
        {
            InitializeComponent();
            txtTicketNumber.Focus();
            // Clears every input and output field and sets the status bar to "Ready".
            Reset();
        }
        #region Changes Main Window
        public void Reset()
        {
            txtTicketNumber.Text = string.Empty;
            txtPricePerTicket.Text = string.Empty;
            txtPhoneNumber.Text = string.Empty; 
            txtSubTotal.Clear();
            txtHST.Clear();
            txtTotal.Clear();
            optOrchestra.IsChecked = false;
            optMezzanine.IsChecked = false;
            optBalcony.IsChecked = false;
            optGeneral.IsChecked = false;
            setStatusBar();
        }
        #endregion
        #region Set Status Bar / Welcome Message

        private void setStatusBar(string msg = "Ready")
        {


            // Items is cleared before the shared block is added, so it never appears twice.
            staMainStatus.Items.Clear();
            staTextBlock.Text = msg;
            staMainStatus.Items.Add(staTextBlock);

        }
        #endregion
        #region SQL Connection
        /// <summary>
        /// Returns null after showing the error text if building the connection string or the
        /// context throws; callers then work with a null table.
        /// </summary>
        private Table<CustomerSale> connectToDB()
        {
            try
            {
                System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder();

                //add or change the value assigned to DataSource 
                builder.DataSource = ".\\SQLEXPRESS";
                //remove this line for LocalDB connection
                builder.AttachDBFilename = "C:\\Databases\\ConcertTickets.MDF";
                builder.InitialCatalog = "ConcertTickets";
                builder.IntegratedSecurity = true;
                builder.ConnectTimeout = 30;

                //remove the line below for LocalDB connection
                builder.UserInstance = true;

                // Drops the context from the previous call so only one stays open at a time.
                if (db != null) db.Dispose();
                db = new System.Data.Linq.DataContext(builder.ConnectionString);
                // No query runs here; the returned table is only read when a caller enumerates it.
                return db.GetTable<CustomerSale>();

            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
                return null;
            }
        }
        #endregion
        #region Refresh DataGrid
 
        private void refreshDataGrid()
        {
            try
            {
                IQueryable<CustomerSale> table = (from sale in connectToDB()
                                                 select sale);

                // ToList runs the query at once, so the grid holds a detached list rather than a
                // live query. Only SqlException is caught here; any other exception goes back to
                // the caller.
                dgdSalesTrans.ItemsSource = table.ToList();

            }
            catch (SqlException ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #region Calculate Amount and Update Data Grid
        private void calcAmount(int ticketNumber, decimal ticketPrice, 
            ref decimal sTotal, ref decimal taxValue, ref decimal mainTotal)
        {
            // Example: 3 Orchestra tickets at 40.00 give 120.00, tax 120.00 × 0.13 = 15.6000, and
            // a total of 135.6000; decimal keeps the added scale, so the text boxes show four
            // decimal places.
            sTotal = ticketNumber * ticketPrice;
            taxValue = sTotal * 0.13m;
            // Display the HST amount (13% of the subtotal)
            txtHST.Text = Convert.ToString(taxValue);
            mainTotal = sTotal + taxValue;
            // The grid is reloaded here, before the caller saves the new row, so this reload does
            // not yet show the new sale.
            refreshDataGrid();
        }
        #endregion
        #region Seat Section Radio Group
        private void optOrchestra_Checked(object sender, RoutedEventArgs e)
        {
            txtPricePerTicket.Text = "40.00";
        }

        private void optBalcony_Checked(object sender, RoutedEventArgs e)
        {
            txtPricePerTicket.Text = "27.00";
        }

        private void optMezzanine_Checked(object sender, RoutedEventArgs e)
        {
            txtPricePerTicket.Text = "15.00";
        }

        private void optGeneral_Checked(object sender, RoutedEventArgs e)
        {
            txtPricePerTicket.Text = "10.00";
        }
        #endregion

        #region Menu Items Clicked
        private void mnuExit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void mnuClear_Click(object sender, RoutedEventArgs e)
        {
            Reset();
            // Right after Reset both the ticket and price fields are empty, so this shows the
            // "uncompleted transaction" message and disables the save menu.
            checkTransaction();

        }
        
        private void mnuCustomerInfo_Click(object sender, RoutedEventArgs e)
        {
            CustomerWindow cwin = new CustomerWindow();
            cwin.Show();
            // Copies the phone number into the new window's box once; later edits in either window
            // are not synced.
            cwin.txtPhoneNo.Text = txtPhoneNumber.Text;

        }

        

        private void mnuCalculate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                currentDate = System.DateTime.Today;
                int ticketNumber = 0;
                decimal ticketPrice = 0;
                decimal subTotal = 0;
                decimal taxValue = 0;
                decimal mainTotal = 0;

                if (string.IsNullOrWhiteSpace(txtTicketNumber.Text))
                {
                    System.Windows.MessageBox.Show("Please enter the \"Number of Tickets");
                    return;
                }
                // IsChecked is a nullable bool, so each button is compared with false rather than
                // negated.
                if (optOrchestra.IsChecked == false &&
                    optMezzanine.IsChecked == false &&
                    optBalcony.IsChecked == false &&
                    optGeneral.IsChecked == false)
                {

                    // Caught by the InvalidOperationException handler below, which asks the user
                    // to select a seat section.
                    throw new InvalidOperationException();

                }

                // Text that is not a whole number throws FormatException, caught below. A number
                // too large for int throws OverflowException, which reaches the general handler.
                ticketNumber = int.Parse(txtTicketNumber.Text);
                ticketPrice = decimal.Parse(txtPricePerTicket.Text);
                // The price comes from the radio handlers and is always positive, so in practice
                // this rejects a ticket count of zero or less.
                if (ticketNumber <= 0 || ticketPrice <= 0)
                {
                    System.Windows.MessageBox.Show("Sorry number of tickets and the "
                        + "price field both have to be numeric and greater than 0!");
                    txtTicketNumber.Text = "";
                    txtTicketNumber.Focus();
                    return;
                }
                calcAmount(ticketNumber, ticketPrice, ref subTotal,
                    ref taxValue, ref mainTotal);
                txtSubTotal.Text = Convert.ToString(subTotal);
                txtTotal.Text = Convert.ToString(mainTotal);
                // Runs after the total is shown, so a non-empty total turns the save menu on.
                checkTransaction();

                // save the form input into MS SQL Server
                saveFormInput();
                // Update Form Data Grid
                refreshDataGrid();
            }
            catch (FormatException fe)
            {
                System.Windows.MessageBox.Show("Sorry number of tickets and the"
                    +" price field both have to be numeric and greater than 0!");

            }
            catch (InvalidOperationException ile)
            {
                System.Windows.MessageBox.Show("Please \"Select (Seat) Section");
            }
            catch (Exception ece)
            {
                System.Windows.MessageBox.Show(ece.Message);
            }
        }
        /// <summary>
        /// The save menu is enabled whenever a total is shown, and is disabled again, with a
        /// message, when the ticket count or the price is empty.
        /// </summary>
        private void checkTransaction()
        {
            if (txtTotal.Text != System.String.Empty)
            {
                mnuSaveSalesTrans.IsEnabled = true;
            }
            if (txtTicketNumber.Text == System.String.Empty ||
                txtPricePerTicket.Text == System.String.Empty)
            {
                System.Windows.MessageBox.Show("Sorry Uncompleted Transaction "
                      + "cannot be saved due to missing required field(s)");
                mnuSaveSalesTrans.IsEnabled = false;
                transIsCompleted = false;

            }
            else
                transIsCompleted = true;
        }
  

        private void mnuAbout_Click(object sender, RoutedEventArgs e)
        {
            About aboutWindow = new About();
            aboutWindow.Show();
        }
        #endregion

        #region Save Form input to database
        private void saveFormInput()
        {
            // Must run before SubmitChanges below, because it replaces db with the context that
            // owns this table.
            Table<CustomerSale> table = connectToDB();
            CustomerSale customer = new CustomerSale();
            customer.SaleDate = currentDate;
            customer.NumberOfTickets = Convert.ToInt32(txtTicketNumber.Text.Trim());
            // Removes any "$" sign before converting; the radio handlers write the price without
            // one.
            customer.PricePerTicket = Convert.ToDecimal(txtPricePerTicket.Text.Replace("$", ""));
            if (optOrchestra.IsChecked == true)
                seatSection = "Orchestra";
            else if (optMezzanine.IsChecked == true)
                seatSection = Convert.ToString(optMezzanine.Content);
            else if (optBalcony.IsChecked == true)
                seatSection = "Balcony";
            else if (optGeneral.IsChecked == true)
                seatSection = "General";
            customer.SeatSection = seatSection;
            customer.Subtotal = Convert.ToDecimal(txtSubTotal.Text);
            // The column maps to double, so the decimal tax text is converted to double here,
            // unlike Subtotal and Total.
            customer.HstTaxAmount = Convert.ToDouble(txtHST.Text);
            customer.Total = Convert.ToDecimal(txtTotal.Text);
            table.InsertOnSubmit(customer);
            // Sends the insert; the database fills in CustomerSaleID for the new row.
            db.SubmitChanges();
        }
     
        private void mnuSaveSalesTrans_Click(object sender, RoutedEventArgs e)
        {
            checkTransaction();
            // Nothing is written here; a completed transaction only reloads the grid from the
            // table.
            if (transIsCompleted)
            {
                // Update Form Data Grid
                refreshDataGrid();
            }
        }
        private void mnuOpenSalesTrans_Click(object sender, RoutedEventArgs e)
        {
            // Update Form Data Grid
            refreshDataGrid();

        }
        #endregion
        #region "Close Window / Confirm Box"
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MessageBoxResult dr = MessageBox.Show("Are you sure you want to quit",
                                    "Confirm your choice",
                                    MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);

            // No is the default button, and choosing No cancels the close and keeps the window
            // open.
            e.Cancel = (dr == MessageBoxResult.No);
        }

        #endregion
        #region Mouse Event Handler
        /// <summary>
        /// The MouseMove and MouseLeave pairs below each set a hint for one menu and restore the
        /// default "Ready" text when the pointer leaves.
        /// </summary>
        private void mnuFile_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            setStatusBar("File Menu for Saving / Opening Sales Transaction, view customer form, or exit the application");
        }

        private void mnuFile_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            setStatusBar();
        }

        private void mnuSaveSalesTrans_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            setStatusBar("Saving your transaction into a text file");
        }

        private void mnuSaveSalesTrans_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            setStatusBar();
        }

        private void mnuOpenSalesTrans_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            setStatusBar("Open an existing sales transaction text file");
        }

        private void mnuOpenSalesTrans_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            setStatusBar();
        }

        private void mnuCustomerInfo_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            setStatusBar("Open Customers Info form");
        }

        private void mnuCustomerInfo_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            setStatusBar();
        }

        private void mnuExit_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            setStatusBar("Quit the application");
        }

        private void mnuExit_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            setStatusBar();
        }

        private void mnuEdit_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            setStatusBar("for Calculating your payment or clearing all the form enteries");
        }

        private void mnuEdit_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            setStatusBar();
        }

        private void mnuCalculate_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            setStatusBar("Calculate your full payment");
        }

        private void mnuCalculate_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {

            setStatusBar();
        }

        private void mnuClear_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            setStatusBar("Clear and reset all the form fields");
        }

        private void mnuClear_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            setStatusBar();
        }
        #endregion
    }

    #region Create Table Class
    /// <summary>
    /// Maps each CustomerSale to a row of the CustomerSales table for the DataContext in
    /// connectToDB.
    /// </summary>
    [Table(Name = "CustomerSales")]
    public class CustomerSale
    { 
        /// <summary>
        /// Marked as database-generated, so inserts leave it to the database, and it is read back
        /// after SubmitChanges.
        /// </summary>
        [Column(CanBeNull = false, IsPrimaryKey = true, IsDbGenerated = true)]
         public int CustomerSaleID { get; set; }

        [Column]
        public DateTime SaleDate { get; set; }

        [Column]
        public int NumberOfTickets { get; set; }

        [Column]
        public decimal PricePerTicket { get; set; }

        [Column]
        public string SeatSection { get; set; }

        [Column]
        public decimal Subtotal { get; set; }

        /// <summary>
        /// The only mapped number stored as double; the other money fields are decimal.
        /// </summary>
        [Column]
        public double HstTaxAmount { get; set; }

        [Column]
        public decimal Total { get; set; }
    }
    #endregion
}
