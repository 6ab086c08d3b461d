/*
 * Edits per-contest blocking settings for a Window side and an Android side: an end time, a
 * today-or-tomorrow choice and a block checkbox for each. OnResume loads the contests into the
 * static currentContests and fills a spinner. Choosing a contest copies its stored values into the
 * controls. Each time button parses its own text to seed TimePickerFragment through the static
 * currentTimeSet, then writes the picked time back. Save sends every control value through
 * DrawBlockingInsertUpdateAnd and reloads the contest list when the reply reports success.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.sqlDatabaseClass;
using Android.Support.V7.App;
using Android.Support.V4.App;
using Android.Graphics;
using Android.Util;
using ES.DMoral.ToastyLib;
using GRENDER.LoadingButtonLib;
using Android.Preferences;
using System.Globalization;
using Newtonsoft.Json;
using Android.Media;
using Android.Net;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin;

namespace AccountingContestManagementSystem
{
    class drawBolockingTimeSetting : Android.Support.V4.App.Fragment
    {
        View v;
        Button btnEndTimeWindow, btnEndTimeAndroid, btnSave;
        CheckBox cbWinBlocking, cbAndBlocking;
        RadioButton rbEndTimeTodayWindows, rbEndTimeTomorrowWindows, rbEndTimeTodayAndroid, rbEndTimeAndroidAndroid;
        Spinner sppinerContest;
        /// <summary>
        /// Shared with TimePickerFragment, which reads it in OnCreateDialog. Each time button sets
        /// it just before showing the picker.
        /// </summary>
        public static TimeSpan currentTimeSet = new TimeSpan();
        Android.App.ProgressDialog progress;
        bool IsContestPopulated = false;
        /// <summary>
        /// Kept so fillContestSpinner can detach the previous handler before attaching a new one. A
        /// refill therefore does not leave two handlers firing.
        /// </summary>
        EventHandler<AdapterView.ItemSelectedEventArgs> contestSelectedHandler;
        /// <summary>
        /// Static, so it is shared by all instances. GetBetDetailsJantriReportAnd searches it by
        /// name.
        /// </summary>
        static List<CurrentContestWithBlockingDetails> currentContests;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            v = inflater.Inflate(Resource.Layout.drawBolockingTimeSetting, container, false);

            btnEndTimeWindow = v.FindViewById<Button>(Resource.Id.btnEndTimeWindow);
            btnEndTimeAndroid = v.FindViewById<Button>(Resource.Id.btnEndTimeAndroid);
            cbWinBlocking = v.FindViewById<CheckBox>(Resource.Id.cbWinBlocking);
            cbAndBlocking = v.FindViewById<CheckBox>(Resource.Id.cbAndBlocking);
            rbEndTimeTodayWindows = v.FindViewById<RadioButton>(Resource.Id.rbEndTimeTodayWindows);
            rbEndTimeTomorrowWindows = v.FindViewById<RadioButton>(Resource.Id.rbEndTimeTomorrowWindows);
            rbEndTimeTodayAndroid = v.FindViewById<RadioButton>(Resource.Id.rbEndTimeTodayAndroid);
            rbEndTimeAndroidAndroid = v.FindViewById<RadioButton>(Resource.Id.rbEndTimeAndroidAndroid);
            btnSave = v.FindViewById<Button>(Resource.Id.btnSave);
            sppinerContest = v.FindViewById<Spinner>(Resource.Id.sppinerContest);

            btnEndTimeWindow.Click += (a, e) =>
            {
                // Position 0 is the "--SELECT CONTEST--" placeholder added in fillContestSpinner.
                if (sppinerContest.SelectedItemPosition == 0)
                {
                    Toasty.Error(Context, "Please Select contest.", 4).Show();
                    return;
                }
                // The button text must match "hh:mm tt". "07:30 PM" gives 19:30. ParseExact throws
                // on any other text.
                currentTimeSet = DateTime.ParseExact(btnEndTimeWindow.Text, "hh:mm tt", CultureInfo.InvariantCulture).TimeOfDay;
                var frag = TimePickerFragment.NewInstance(
                delegate (DateTime time)
                {
                    btnEndTimeWindow.Text = time.ToString("hh:mm tt", CultureInfo.InvariantCulture);
                });
                frag.Show(FragmentManager, TimePickerFragment.TAG);
            };

            btnEndTimeAndroid.Click += (a, e) =>
            {
                if (sppinerContest.SelectedItemPosition == 0)
                {
                    Toasty.Error(Context, "Please Select contest.", 4).Show();
                    return;
                }
                currentTimeSet = DateTime.ParseExact(btnEndTimeAndroid.Text, "hh:mm tt", CultureInfo.InvariantCulture).TimeOfDay;
                var frag = TimePickerFragment.NewInstance(
                delegate (DateTime time)
                {
                    btnEndTimeAndroid.Text = time.ToString("hh:mm tt", CultureInfo.InvariantCulture);
                });
                frag.Show(FragmentManager, TimePickerFragment.TAG);
            };

            btnSave.Click += async (object sender, EventArgs args) =>
            {
                progress = new Android.App.ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Drawable.main_logo_yelow_bg);
                progress.SetCancelable(false);
                progress.Show();

                // Arguments are: contest name, Window tomorrow flag, Window time text, "Block" or
                // "Unblock", Window checkbox, Android tomorrow flag, Android time text, Android
                // checkbox.
                var dtSuccessStatus = await DrawBlockingInsertUpdateAnd(sppinerContest.SelectedItem.ToString(),
                    rbEndTimeTomorrowWindows.Checked, btnEndTimeWindow.Text, cbWinBlocking.Checked ? "Block" : "Unblock",
                    cbWinBlocking.Checked, rbEndTimeAndroidAndroid.Checked, btnEndTimeAndroid.Text,
                    cbAndBlocking.Checked);

                // Only the first row's IsSuccess decides whether to reload and show the returned
                // msg. The progress dialog is hidden either way.
                if (Convert.ToBoolean(dtSuccessStatus.Rows[0]["IsSuccess"]))
                {
                    currentContests = new List<CurrentContestWithBlockingDetails>();
                    currentContests = await GetCurrentContestWithBlockingDetailsAndroid();

                    if (currentContests.Count > 0)
                        IsContestPopulated = true;

                    // Sets the spinner to its current position. The spinner entries are not
                    // rebuilt here, so its names stay as fillContestSpinner created them.
                    int initialSpinnerPosition = sppinerContest.SelectedItemPosition;
                    sppinerContest.SetSelection(initialSpinnerPosition);                    

                    Toasty.Success(Context, dtSuccessStatus.Rows[0]["msg"].ToString(), 4).Show();
                }

                progress.Hide();
            };

            ((Android.Support.V7.App.AppCompatActivity)this.Activity).SupportActionBar.Title = "DRAW BLOCKING";

            return v;
        }

        public async override void OnResume()
        {
            base.OnResume();

            progress = new Android.App.ProgressDialog(Context);
            progress.Indeterminate = true;
            progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
            progress.SetMessage("Please wait...");
            progress.SetIcon(Resource.Drawable.main_logo_yelow_bg);
            progress.SetCancelable(false);
            progress.Show();

            // The list is fetched and the spinner built only until a non-empty list arrives. After
            // an empty result the next resume fetches and rebuilds again.
            if (!IsContestPopulated)
            {
                currentContests = new List<CurrentContestWithBlockingDetails>();
                currentContests = await GetCurrentContestWithBlockingDetailsAndroid();

                if (currentContests.Count > 0)
                    IsContestPopulated = true;

                fillContestSpinner(currentContests);
            }

            progress.Hide();
        }

        private void fillContestSpinner(List<CurrentContestWithBlockingDetails> currentContests)
        {
            Spinner sppinerContest = v.FindViewById<Spinner>(Resource.Id.sppinerContest);
            // One extra slot holds the placeholder. With 3 contests there are 4 entries, and
            // contest i sits at index i + 1.
            var list = new string[currentContests.Count + 1];
            list[0] = "--SELECT CONTEST--";

            for (var i = 0; i < currentContests.Count; i++)
            {
                list[i + 1] = currentContests[i].DrawName;
            }

            ArrayAdapter<string> adapter = new ArrayAdapter<string>(Context,
                Resource.Layout.support_simple_spinner_dropdown_item, list);

            sppinerContest.Adapter = adapter;

            // Read after the adapter is set, normally 0, the placeholder. The handler ignores
            // selections at this position, so choosing the placeholder loads nothing.
            int initialSpinnerPosition = sppinerContest.SelectedItemPosition;
            if (contestSelectedHandler != null)
                sppinerContest.ItemSelected -= contestSelectedHandler;
            contestSelectedHandler = async delegate (object sender, AdapterView.ItemSelectedEventArgs args)
            {
                if (args.Position != initialSpinnerPosition)
                {
                    progress = new Android.App.ProgressDialog(Context);
                    progress.Indeterminate = true;
                    progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
                    progress.SetMessage("Please wait...");
                    progress.SetIcon(Resource.Drawable.main_logo_yelow_bg);
                    progress.SetCancelable(false);
                    progress.Show();

                    // Looks the contest up by its displayed name in currentContests.
                    var a = await GetBetDetailsJantriReportAnd(sppinerContest.SelectedItem.ToString());
                    cbWinBlocking.Checked = a.IsBlockingActive;
                    cbAndBlocking.Checked = a.IsBlockingActiveClient;
                    // Each radio pair is set as complements, so exactly one of today or tomorrow
                    // is checked for each side.
                    rbEndTimeTodayWindows.Checked = !a.IsEndToTomorrow;
                    rbEndTimeTomorrowWindows.Checked = a.IsEndToTomorrow;
                    rbEndTimeTodayAndroid.Checked = !a.IsEndToTomorrowClient;
                    rbEndTimeAndroidAndroid.Checked = a.IsEndToTomorrowClient;
                    // Writes the stored times into the buttons, which the time-button handlers
                    // later parse with "hh:mm tt".
                    btnEndTimeWindow.Text = a.endtime;
                    btnEndTimeAndroid.Text = a.endtimeClient;
                    progress.Hide();
                }
            };
            sppinerContest.ItemSelected += contestSelectedHandler;
        }

        /// <summary>
        /// Scans the static list on a thread-pool task and returns the first contest whose DrawName
        /// equals the argument. If no name matches, it returns the new empty object created before
        /// the scan.
        /// </summary>
        public static Task<CurrentContestWithBlockingDetails> GetBetDetailsJantriReportAnd(string DrawName)
        {
            CurrentContestWithBlockingDetails obj = new CurrentContestWithBlockingDetails();
            return Task.Run(() =>
            {
                for (var i = 0; i < currentContests.Count; i++)
                {
                    if (DrawName == currentContests[i].DrawName)
                    {
                        obj = currentContests[i];
                        break;
                    }
                }

                return obj;
            });
        }
    }
}
