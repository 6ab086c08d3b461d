using System;
using Android.App;
using Android.OS;

namespace AccountingContestManagementSystem
{
    /// <summary>
    /// Date picker dialog that opens at the date given at creation and passes the chosen date to
    /// the listener given at creation. The month handed to the listener is zero-based.
    /// </summary>
    public class DatePickerDialogFragment : Android.Support.V4.App.DialogFragment
    {
        public static readonly string TAG = "MyDatePickerFragment";
        readonly Activity activity;
        readonly DateTime date;
        readonly DatePickerDialog.IOnDateSetListener listener;

        public DatePickerDialogFragment(Activity activity, DateTime date, DatePickerDialog.IOnDateSetListener listener)
        {
            this.activity = activity;
            this.date = date;
            this.listener = listener;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            DatePickerDialog dialog = new DatePickerDialog(activity, listener, date.Year, date.Month - 1, date.Day);

            return dialog;
        }
    }
}
