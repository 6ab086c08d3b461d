/*
 * Builds a screen for declaring temporary results per draw. On the first resume it fetches the
 * contest list from sqlDatabaseClass and adds one table row per entry: the draw name, a two-digit
 * number box and a declare-or-remove button. Pressing the button asks for confirmation, checks the
 * number, then sends the row's result id, draw id, number and a remove flag to
 * BMS_TempResultDeclarationInsertUpdate. When the returned table reports success, the fragment
 * replaces itself with a fresh instance, which fetches and rebuilds the list. IsContestPopulated
 * stops later resumes from adding the rows a second time.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using AccountingContestManagementSystem.DataBaseLayer;
using static AccountingContestManagementSystem.DataBaseLayer.ModelViews;
using ES.DMoral.ToastyLib;
using System;
using System.Collections.Generic;
using System.Data;


namespace AccountingContestManagementSystem
{
    class TemporaryContestDeclaration : Android.Support.V4.App.Fragment
    {
        View v;

        private TableLayout tblContestDetails;
        /// <summary>
        /// Reassigned for each entry in the build loop; after the loop it refers only to the last
        /// row added.
        /// </summary>
        private TableRow tblContestDetailsRow;
        /// <summary>
        /// Filled once per fragment instance; click handlers read it by index, so it must keep the
        /// same order as the rows.
        /// </summary>
        List<ContestListForTempResultDeclaration> ContestList;
        private Button btnAddNew;

        /// <summary>
        /// Shared by the initial load and every confirm handler; each of them overwrites it with a
        /// new dialog before using it.
        /// </summary>
        Android.App.ProgressDialog progress;
        /// <summary>
        /// Set only after the rows are built, so a failed load leaves it false and the next
        /// OnResume tries again.
        /// </summary>
        bool IsContestPopulated;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager attaches the returned view
            // itself.
            v = inflater.Inflate(Resource.Layout.TemporaryResultDeclaration, container, false);
            tblContestDetails = (TableLayout)v.FindViewById<TableLayout>(Resource.Id.tblContestDetails);
            ((AppCompatActivity)Activity).SupportActionBar.Title = "TEMPORARY RESULT";
            return v;
        }

        public async override void OnResume()
        {
            base.OnResume();

            // Without this guard, every return to the screen would append a second copy of every
            // row to the table.
            if (!IsContestPopulated)
            {
                progress = new Android.App.ProgressDialog(Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Drawable.Icon);
                // Not cancelable, so the user cannot dismiss the spinner before the fetch ends and
                // the rows exist.
                progress.SetCancelable(false);
                progress.Show();

                try
                {
                    ContestList = await sqlDatabaseClass.BMS_GetContestListForTempResultDeclaration();
                }
                catch (Exception ex)
                {
                    // Returning here leaves IsContestPopulated false and the table empty.
                    progress.Hide();
                    Toasty.Error(Context, ex.Message, Android.Widget.ToastLength.Long).Show();
                    return;
                }

                for (int i = 0; i < ContestList.Count; i++)
                {
                    tblContestDetailsRow = new TableRow(this.Context);
                    // With WeightSum 3 and each child at weight 1, the three views share the row
                    // width in equal thirds.
                    tblContestDetailsRow.WeightSum = 3;

                    // One LayoutParams object serves all three views of the row, so changing it
                    // changes every column.
                    TableRow.LayoutParams LayoutObj = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    LayoutObj.Weight = 1;
                    LayoutObj.LeftMargin = 3;
                    LayoutObj.TopMargin = 3;

                    Button txtDrawName = new Button(this.Context);
                    txtDrawName.Text = ContestList[i].DrawName;
                    txtDrawName.SetWidth(500);
                    txtDrawName.SetHeight(50);
                    txtDrawName.TextSize = 15;
                    txtDrawName.LayoutParameters = LayoutObj;
                    txtDrawName.SetTextColor(Android.Graphics.Color.Black);
                    txtDrawName.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    txtDrawName.Gravity = GravityFlags.Center;
                    txtDrawName.SetBackgroundResource(Resource.Drawable.button);

                    EditText txtNumberDeclared = new EditText(this.Context);
                    txtNumberDeclared.Text = ContestList[i].DeclaredResult;
                    txtNumberDeclared.SetWidth(150);
                    txtNumberDeclared.SetHeight(50);
                    txtNumberDeclared.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    txtNumberDeclared.Gravity = GravityFlags.Center;
                    txtNumberDeclared.TextSize = 15;
                    // The numeric keyboard and the two-character length filter cap the input; the
                    // confirm handler rejects anything shorter.
                    txtNumberDeclared.InputType = Android.Text.InputTypes.ClassNumber;
                    txtNumberDeclared.SetFilters(new Android.Text.IInputFilter[] { new Android.Text.InputFilterLengthFilter(2) });
                    txtNumberDeclared.SetBackgroundResource(Resource.Drawable.Declare_button);
                    txtNumberDeclared.LayoutParameters = LayoutObj;



                    Button btnTempResultDeclare = new Button(this.Context);
                    btnTempResultDeclare.SetWidth(200);
                    btnTempResultDeclare.SetHeight(50);
                    btnTempResultDeclare.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    btnTempResultDeclare.Gravity = GravityFlags.Center;
                    btnTempResultDeclare.TextSize = 15;
                    // A zero id means no temporary result is stored yet, so the button offers
                    // DECLARE; any other id offers REMOVE.
                    if (ContestList[i].PK_TemporaryResultId == 0)
                    {
                        btnTempResultDeclare.Text = "✔DECLARE";
                        btnTempResultDeclare.SetBackgroundResource(Resource.Drawable.CheckMark);
                    }
                    else
                    {
                        btnTempResultDeclare.Text = "X REMOVE";
                        btnTempResultDeclare.SetBackgroundResource(Resource.Drawable.CloseButton);
                    }
                    btnTempResultDeclare.LayoutParameters = LayoutObj;
                    // The row keeps its own position in ContestList, so draws that share a name
                    // each declare their own entry.
                    int contestListIndex = i;

                    btnTempResultDeclare.Click += delegate
                    {
                        // Kept disabled while the dialog is open, so a second tap cannot open
                        // another confirmation for the same row.
                        btnTempResultDeclare.Enabled = false;

                        AlertDialog.Builder alert = new AlertDialog.Builder(Context);
                        alert.SetPositiveButton("CONFIRM", async (sent, args) =>
                        {

                            // The empty check runs first, so a blank box gets its own message
                            // rather than the length message.
                            if (string.IsNullOrEmpty(txtNumberDeclared.Text))
                            {
                                Toasty.Error(Context, "Please entre number.", Android.Widget.ToastLength.Long).Show();
                                btnTempResultDeclare.Enabled = true;
                                return;
                            }

                            // A single digit such as "7" fails here, while "07" passes because
                            // only the length is checked.
                            if ((txtNumberDeclared.Text != "") && (txtNumberDeclared.Text.Length != 2))
                            {
                                Toasty.Error(Context, "Entered number should be 2 Digit long.", Android.Widget.ToastLength.Long).Show();
                                btnTempResultDeclare.Enabled = true;
                                return;
                            }

                            progress = new Android.App.ProgressDialog(Context);
                            progress.Indeterminate = true;
                            progress.SetProgressStyle(Android.App.ProgressDialogStyle.Spinner);
                            progress.SetMessage("Please wait...");
                            progress.SetIcon(Resource.Drawable.Icon);
                            progress.SetCancelable(false);
                            progress.Show();

                            try
                            {
                                int drawId = ContestList[contestListIndex].PK_DrawId;
                                string drawName = ContestList[contestListIndex].DrawName;
                                // Convert.ToBoolean on an int is true for any nonzero value: id 0
                                // gives false (declare a new result), id 42 gives true (remove
                                // that result). The same id is passed both as the key and as that
                                // flag.
                                DataTable dt = await sqlDatabaseClass.BMS_TempResultDeclarationInsertUpdate(ContestList[contestListIndex].PK_TemporaryResultId, ContestList[contestListIndex].PK_DrawId, txtNumberDeclared.Text, Convert.ToBoolean(ContestList[contestListIndex].PK_TemporaryResultId));

                                // Only the first row of the result is read; its IsSuccess and Msg
                                // columns decide the toast.
                                if (Convert.ToBoolean(dt.Rows[0]["IsSuccess"]))
                                {
                                    Toasty.Success(Context, dt.Rows[0]["Msg"].ToString(), Android.Widget.ToastLength.Long).Show();
                                    // The new instance starts with IsContestPopulated false, so
                                    // its OnResume fetches the list again and shows each row's
                                    // updated state.
                                    Fragment frg = new TemporaryContestDeclaration();
                                    FragmentTransaction fragmentTransaction2 = this.FragmentManager.BeginTransaction();
                                    fragmentTransaction2.Replace(Resource.Id.main_content, frg);
                                    fragmentTransaction2.Commit();
                                }
                                else
                                {
                                    Toasty.Error(Context, dt.Rows[0]["Msg"].ToString(), Android.Widget.ToastLength.Long).Show();
                                }
                            }
                            catch (Exception ex)
                            {
                                Toasty.Error(Context, ex.Message, Android.Widget.ToastLength.Long).Show();
                            }
                            finally
                            {
                                // Runs on success, on failure and on exceptions, so the button and
                                // spinner are always restored.
                                btnTempResultDeclare.Enabled = true;
                                progress.Hide();
                            }

                        });

                        // Cancelling sends nothing and only re-enables the button.
                        alert.SetNegativeButton("CANCEL", (sent, args) =>
                        {
                            btnTempResultDeclare.Enabled = true;
                            return;
                        });
                        // The same nonzero-id test that picked the button label picks the prompt,
                        // so the label and the question always agree.
                        alert.SetMessage(Convert.ToBoolean(ContestList[contestListIndex].PK_TemporaryResultId) ? "Do you want to remove?" : "Do you want to declare temporary result?");
                        alert.SetTitle("Transection Alert");
                        // Back and outside taps cannot close the dialog, so the button is
                        // re-enabled only through CONFIRM or CANCEL.
                        alert.SetCancelable(false);
                        alert.SetIcon(Resource.Drawable.Icon);
                        alert.Show();


                    };


                    // The order of these calls sets the column order: name, number, action.
                    tblContestDetailsRow.AddView(txtDrawName); tblContestDetailsRow.AddView(txtNumberDeclared); tblContestDetailsRow.AddView(btnTempResultDeclare);
                    tblContestDetailsRow.SetBackgroundColor(Android.Graphics.Color.Rgb(0, 172, 240));
                    tblContestDetails.AddView(tblContestDetailsRow);
                }
                // Marked only after every row is added; an empty list still sets the flag, leaving
                // the table empty.
                IsContestPopulated = true;
                progress.Hide();
            }
        }
    }
}
