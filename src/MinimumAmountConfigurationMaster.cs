/*
 * Fragment for viewing and saving one minimum amount setting. Each time it resumes, it shows a
 * blocking spinner, loads the stored value through sqlDatabaseClass and writes it into the text
 * box. The save button first checks that the text is a nonzero integer. It then sends the text to
 * an insert/update call and shows the returned message as a success or error toast.
 */
using System;

using Android.App;
using Android.OS;
using Android.Support.V4.App;

using Android.Widget;
using System.Data;
using AccountingContestManagementSystem.DataBaseLayer;
using Android.Content;
using Android.Views;
using Android.Provider;
using Android.Graphics;
using Java.Security;


namespace AccountingContestManagementSystem
{
    class MinimumAmountConfigurationMaster : Android.Support.V4.App.Fragment
    {
        Button btnSave;
        EditText txtWinningAmount;
        int PK_DrawId;

        string DateOfDraw = string.Empty;
        View v;
        /// <summary>
        /// The save handler and OnResume each put a new dialog here before awaiting the database,
        /// then hide whatever dialog the field holds at that point.
        /// </summary>
        ProgressDialog progress;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            v = inflater.Inflate(Resource.Layout.MinimumAmountConfigurationMaster, container, false);

            ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.Title = "MIN AMOUNT CONFIG";

            txtWinningAmount = v.FindViewById<EditText>(Resource.Id.txtWinningAmount);

            btnSave = v.FindViewById<Button>(Resource.Id.btnSave);

            btnSave.Click += async (a, e) =>
            {

                // The short-circuit keeps the parse from running on empty text. Text that is
                // not an integer, or is too large for an int, is treated like empty input
                // in the click handler.
                if (string.IsNullOrEmpty(txtWinningAmount.Text) || !int.TryParse(txtWinningAmount.Text, out int amount) || amount == 0)
                {
                    // Negative integers pass this check; only empty, non-integer or zero input
                    // reaches this toast.
                    ES.DMoral.ToastyLib.Toasty.Error(Context, "Please enter amount.").Show();

                }
                else
                {

                    // show progess
                    progress = new ProgressDialog(Context);
                    progress.Indeterminate = true;
                    progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                    progress.SetMessage("Please wait...");
                    progress.SetIcon(Resource.Drawable.gear_pro);
                    // Not cancelable, so the back button cannot dismiss the spinner while the
                    // request is pending.
                    progress.SetCancelable(false);
                    progress.Show();

                    // The raw text is sent, not the parsed amount: input " 50" passes int.TryParse
                    // and is sent with its leading space.
                    DataTable dt = await sqlDatabaseClass.BMS_MinimumAmountConfigurationInsertUpdate(txtWinningAmount.Text.ToString());
                    // Expects a first row with IsSuccess and Msg columns; an empty table throws
                    // here.
                    if (Convert.ToBoolean(dt.Rows[0]["IsSuccess"]))
                    {
                        progress.Hide();
                        ES.DMoral.ToastyLib.Toasty.Success(Context, dt.Rows[0]["Msg"].ToString()).Show();
                    }
                    else
                    {
                        ES.DMoral.ToastyLib.Toasty.Error(Context, dt.Rows[0]["Msg"].ToString()).Show();
                        progress.Hide();
                    }
                }




            };

            return v;
        }

        /// <summary>
        /// Runs after OnCreateView and again on every return to the fragment, so unsaved edits in
        /// the box are overwritten by the stored value.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();

            // show progess
            progress = new ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.gear_pro);
            progress.SetCancelable(false);
            progress.Show();

            string dt = await sqlDatabaseClass.BMS_GetMinimumAmountConfiguration();
            txtWinningAmount.Text= dt;
            progress.Hide();



        }
    }
}
