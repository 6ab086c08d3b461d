/*
 * Dialog fragment that opens the system time picker, preset to the static
 * drawBolockingTimeSetting.currentTimeSet, and passes the chosen time to a callback. Callers set
 * currentTimeSet before showing the fragment, because OnCreateDialog reads it then. NewInstance
 * stores the callback, and OnTimeSet calls it with the picked time on today's date.
 */
using System;
using Android.App;
using Android.OS;
using Android.Text.Format;
using Android.Widget;
using ES.DMoral.ToastyLib;
using static AccountingContestManagementSystem.DataBaseLayer.sqlDatabaseClass;

namespace AccountingContestManagementSystem
{
    public class TimePickerFragment : Android.Support.V4.App.DialogFragment, TimePickerDialog.IOnTimeSetListener
    {
        public static readonly string TAG = "MyTimePickerFragment";
        /// <summary>
        /// An empty default means calling the handler cannot hit null when the fragment is built
        /// without NewInstance.
        /// </summary>
        Action<DateTime> timeSelectedHandler = delegate { };

        public static TimePickerFragment NewInstance(Action<DateTime> onTimeSelected)
        {
            TimePickerFragment frag = new TimePickerFragment();
            frag.timeSelectedHandler = onTimeSelected;
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var currentTime = drawBolockingTimeSetting.currentTimeSet;

            var current = DateTime.Now;

            // Makes the picker follow the device's 12- or 24-hour setting.
            bool is24HourFormat = DateFormat.Is24HourFormat(Activity);

            TimePickerDialog dialog = new TimePickerDialog(Activity, this, currentTime.Hours, currentTime.Minutes, is24HourFormat);

            return dialog;
        }

        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            var currentTime = DateTime.Now;
            // Seconds are zero and the date is always today. Picking 19:30 gives today at
            // 19:30:00.
            DateTime selectedTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, hourOfDay, minute, 0);
            Android.Util.Log.Debug(TAG, selectedTime.ToLongTimeString());
            timeSelectedHandler(selectedTime);
        }
    }
}
