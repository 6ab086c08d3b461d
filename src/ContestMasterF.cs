/*
 * Form for creating or updating a contest. It is seeded from the Arguments keys PK_DrawId,
 * DrawName and DateOfDraw, and a nonzero id switches the save button to update mode. The date
 * button opens a picker seeded from the current button text, and OnDateSet writes the chosen date
 * back in dd-MM-yyyy form. Save sends the id, the edited name, the date text and the original
 * name, then reads IsSuccess and Msg from the first result row. On success, or on cancel, the
 * screen returns to ContestMasterList.
 */
using System;
using System.Data;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using ES.DMoral.ToastyLib;
using AccountingContestManagementSystem.DataBaseLayer;
using Fragment = Android.Support.V4.App.Fragment;

namespace AccountingContestManagementSystem
{
    class ContestMasterF : Fragment, DatePickerDialog.IOnDateSetListener
    {
        Button txtDate;
        Button btnSave;
        Button btnCancel;
        EditText txtContestName;
        int PK_DrawId;
        string DrawName = string.Empty;
        string DateOfDraw = string.Empty;
        View v;
        ProgressDialog progress;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            v = inflater.Inflate(Resource.Layout.ContestMasterEntry, container, false);
            ((Android.Support.V7.App.AppCompatActivity)Activity).SupportActionBar.Title = "CREATE/UPDATE CONTEST";
            txtDate = v.FindViewById<Button>(Resource.Id.txtA);
            txtContestName = v.FindViewById<EditText>(Resource.Id.txtContestName);
            btnSave = v.FindViewById<Button>(Resource.Id.btnSave);
            btnCancel = v.FindViewById<Button>(Resource.Id.btnCancel);

            // Arguments must be set by the caller, and DateOfDraw must be non-null because Replace
            // is called on it.
            Bundle bundle = Arguments;

            PK_DrawId = bundle.GetInt("PK_DrawId");
            DrawName = bundle.GetString("DrawName");
            DateOfDraw = bundle.GetString("DateOfDraw");
            // The picker later parses this text with the pattern dd-MM-yyyy, so the incoming date
            // must already be in day/month/year order.
            txtDate.Text = DateOfDraw.Replace("/", "-");
            txtContestName.Text = DrawName;

            // A PK_DrawId of 0, which is also what GetInt returns when the key is absent, means a
            // new contest.
            if (PK_DrawId != 0)
            {
                btnSave.Text = "UPDATE";
            }

            txtDate.Click += delegate
            {
                // DatePickerDialogFragment receives this fragment as its listener, so the chosen
                // date arrives in OnDateSet.
                DatePickerDialogFragment dateDialog = new DatePickerDialogFragment(Activity, DateTime.ParseExact(txtDate.Text, "dd-MM-yyyy", CultureInfo.InvariantCulture), this);
                dateDialog.Show(FragmentManager, "SELECT DATE");
            };

            btnCancel.Click += delegate
            {
                Fragment fragment = new ContestMasterList();
                var trans = FragmentManager.BeginTransaction();
                trans.Replace(Resource.Id.fragmentLoader, fragment);
                trans.Commit();
            };

            btnSave.Click += async delegate
            {
                progress = new ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Drawable.my_icon);
                progress.SetCancelable(false);
                progress.Show();
                // Both the edited name and the original DrawName are sent, so the stored procedure
                // can tell what is being renamed or updated.
                DataTable contestDetails = await sqlDatabaseClass.InsertUpdateDrawAnd(PK_DrawId, txtContestName.Text, txtDate.Text, DrawName);
                // Success and the message come from the first row of the returned table. An empty
                // table would make Rows[0] throw.
                if (Convert.ToBoolean(contestDetails.Rows[0]["IsSuccess"]))
                {
                    progress.Hide();
                    _ = Toasty.Success(Context, contestDetails.Rows[0]["Msg"].ToString(), ToastLength.Short).Show();
                    Fragment fragment = new ContestMasterList();
                    var trans = FragmentManager.BeginTransaction();
                    trans.Replace(Resource.Id.fragmentLoader, fragment);
                    trans.Commit();
                }
                else
                {
                    _ = Toasty.Error(Context, contestDetails.Rows[0]["Msg"].ToString(), ToastLength.Short).Show();
                    progress.Hide();
                }
            };


            return v;
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // monthOfYear is zero-based, hence the +1. For example, dayOfMonth 5 with monthOfYear
            // 0 gives text starting "05-01-" followed by the year.
            txtDate.Text = new DateTime(year, monthOfYear + 1, dayOfMonth).ToString("dd-MM-yyyy");
        }
    }
}
