/*
 * Lists the active contests with edit and delete actions, plus a button for adding a new contest.
 * OnResume loads the contests once through sqlDatabaseClass.GetAllActiveDraw and inserts one row
 * per contest at the top of the table, each with a name button, an edit button, a delete button
 * and a spacer. Add New and Edit both open ContestMasterF. For a new contest it receives an id of
 * 0, an empty name and today's date; for an edit it receives the chosen contest's values. Delete
 * asks for confirmation, calls DeleteDrawAnd, and on success replaces this fragment with a new
 * ContestMasterList so that the list reloads.
 */
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using ES.DMoral.ToastyLib;
using System;
using System.Collections.Generic;
using System.Data;
using AccountingContestManagementSystem.DataBaseLayer;

namespace AccountingContestManagementSystem
{
    class ContestMasterList : Android.Support.V4.App.Fragment
    {

        View v;
        TableLayout tblContestDetails;
        TableRow tblContestDetailsRow;
        /// <summary>
        /// Loaded in OnResume and searched by the edit and delete handlers.
        /// </summary>
        List<ModelViews.ContestMaster> ContestList;
        Button btnAddNew;
        ProgressDialog progress;
        /// <summary>
        /// Set only after every row is built, so a failed load leaves it false and the next
        /// OnResume tries again.
        /// </summary>
        bool IsContestPopulated;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            v = inflater.Inflate(Resource.Layout.ContestMasterList, container, false);
            tblContestDetails = v.FindViewById<TableLayout>(Resource.Id.tblContestDetails);
            btnAddNew = v.FindViewById<Button>(Resource.Id.btnAddNew);
            btnAddNew.Click += (object a, EventArgs e) =>
            {
                // ContestMasterF receives PK_DrawId 0 and an empty name for a new contest, with
                // the current date formatted as two-digit day, two-digit month and four-digit year
                // separated by dashes.
                Android.OS.Bundle bundle = new Android.OS.Bundle();
                bundle.PutInt("PK_DrawId", 0);
                bundle.PutString("DrawName", string.Empty);
                bundle.PutString("DateOfDraw", DateTime.Now.ToString("dd-MM-yyyy"));
                Android.Support.V4.App.Fragment bindContest = new ContestMasterF();
                bindContest.Arguments = bundle;
                Android.Support.V4.App.FragmentTransaction bindTransaction = this.FragmentManager.BeginTransaction();
                bindTransaction.Replace(Resource.Id.FrameLayout1, bindContest);
                bindTransaction.Commit();
            };
            ((AppCompatActivity)(Activity)).SupportActionBar.Title = "CONTESTS MASTER LIST";
            // Use this to return your custom view for this Fragment
            return v;
        }
        /// <summary>
        /// async void because the framework does not await OnResume; the rows are built only after
        /// the load finishes.
        /// </summary>
        public override async void OnResume()
        {
            base.OnResume();
            if (!IsContestPopulated)
            {
                progress = new ProgressDialog(this.Context);
                progress.Indeterminate = true;
                progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                progress.SetMessage("Please wait...");
                progress.SetIcon(Resource.Drawable.error_cross_icon);
                progress.SetCancelable(false);
                progress.Show();
                // The dialog shown above stays up until every row is built. It is hidden after the
                // loop, or as soon as loading fails.
                try
                {
                    ContestList = await sqlDatabaseClass.GetAllActiveDraw();
                }
                catch (Exception ecp)
                {
                    // A failed load shows the exception message as a toast and returns with the
                    // table empty and IsContestPopulated still false.
                    progress.Hide();
                    Toasty.Error(Context, ecp.Message, ToastLength.Long).Show();
                    return;
                }

                for (int i = 0; i < ContestList.Count; i++)
                {
                    tblContestDetailsRow = new TableRow(this.Context);
                    // WeightSum 3 matches the three buttons that share trwParams with weight 1, so
                    // each button takes a third of the row.
                    tblContestDetailsRow.WeightSum = 3;
                    TableRow.LayoutParams trwParams = new TableRow.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
                    trwParams.Weight = 1f;
                    trwParams.LeftMargin = 3;
                    trwParams.TopMargin = 3;

                    Button txtDrawName = new Button(this.Context);
                    txtDrawName.Text = ContestList[i].DrawName;
                    // Copied on each iteration because the delete handler runs later. The loop
                    // variable i is a single variable shared by every iteration of a for loop, and
                    // by then it would equal ContestList.Count.
                    int rowDrawId = ContestList[i].PK_DrawId;
                    txtDrawName.SetWidth(500);
                    txtDrawName.SetHeight(50);
                    txtDrawName.TextSize = 15;
                    txtDrawName.LayoutParameters = trwParams;
                    txtDrawName.SetTextColor(Android.Graphics.Color.Black);
                    txtDrawName.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    txtDrawName.Gravity = GravityFlags.Center;
                    txtDrawName.SetBackgroundResource(Resource.Drawable.FinalButtonSelect);
                    Button btnEdit = new Button(this.Context);
                    btnEdit.Text = "✎EDIT";
                    btnEdit.SetWidth(150);
                    btnEdit.SetHeight(50);
                    btnEdit.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    btnEdit.Gravity = GravityFlags.Center;
                    btnEdit.TextSize = 15;
                    btnEdit.SetBackgroundResource(Resource.Drawable.FinalButtonSelectYellow);
                    btnEdit.LayoutParameters = trwParams;
                    // Finds the contest by the button's text and opens ContestMasterF with its id,
                    // name and DateOfDraw. The dialog is shown and hidden within this same
                    // synchronous handler.
                    btnEdit.Click += (object sender, EventArgs e) =>
                   {
                       {
                           progress = new ProgressDialog(this.Context);
                           progress.Indeterminate = true;
                           progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                           progress.SetMessage("Please wait...");
                           progress.SetIcon(Resource.Drawable.error_cross_icon);
                           progress.SetCancelable(false);
                           progress.Show();
                           for (int j = 0; j < ContestList.Count; j++)
                           {
                               // txtDrawName is declared inside the loop, so each handler compares
                               // against its own row's name.
                               if (txtDrawName.Text == ContestList[j].DrawName)
                               {
                                   Android.OS.Bundle bundle = new Android.OS.Bundle();
                                   bundle.PutInt("PK_DrawId", ContestList[j].PK_DrawId);
                                   bundle.PutString("DrawName", ContestList[j].DrawName);
                                   bundle.PutString("DateOfDraw", ContestList[j].DateOfDraw);
                                   Android.Support.V4.App.Fragment bindBill = new ContestMasterF();
                                   bindBill.Arguments = bundle;
                                   Android.Support.V4.App.FragmentTransaction bindTransaction = this.FragmentManager.BeginTransaction();
                                   bindTransaction.Replace(Resource.Id.FrameLayout1, bindBill);
                                   bindTransaction.Commit();
                               }
                           }
                           progress.Hide();
                       }
                   };
                    Button btnDelete = new Button(this.Context);
                    btnDelete.Text = "X DELETE";
                    btnDelete.SetWidth(200);
                    btnDelete.SetHeight(50);
                    btnDelete.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    btnDelete.Gravity = GravityFlags.Center;
                    btnDelete.TextSize = 15;
                    btnDelete.SetBackgroundResource(Resource.Drawable.FinalButtonSelectRed);
                    btnDelete.LayoutParameters = trwParams;

                    // Nothing is deleted until CONFIRM is pressed. CANCEL only closes the dialog,
                    // and SetCancelable(false) stops the dialog from being dismissed any other
                    // way.
                    btnDelete.Click += (object sender, EventArgs e) =>
                     {
                         new Android.Support.V7.App.AlertDialog.Builder(this.Context)
                         .SetPositiveButton("CONFIRM", async (sent, args) =>
                         {
                             progress = new ProgressDialog(this.Context);
                             progress.Indeterminate = true;
                             progress.SetProgressStyle(ProgressDialogStyle.Spinner);
                             progress.SetMessage("Please wait...");
                             progress.SetIcon(Resource.Drawable.error_cross_icon);
                             progress.SetCancelable(false);
                             progress.Show();
                             try
                             {
                                 for (int j = 0; j < ContestList.Count; j++)
                                 {
                                     // Matches by id rather than by name, using the rowDrawId
                                     // captured for this row.
                                     if (rowDrawId == ContestList[j].PK_DrawId)
                                     {
                                         int PK_DrawId = ContestList[j].PK_DrawId;
                                         string DrawName = ContestList[j].DrawName;
                                         DataTable result;
                                         // The first row of the returned table carries IsSuccess
                                         // and Msg, which decide the toast text and whether the
                                         // list reloads.
                                         DataTable x = await sqlDatabaseClass.DeleteDrawAnd
                                             (PK_DrawId, DrawName);
                                         result = x;
                                         if (Convert.ToBoolean(result.Rows[0]["IsSuccess"]))
                                         {
                                             progress.Hide();
                                             Toasty.Success(this.Context, result.Rows[0]["Msg"].ToString(), Android.Widget.ToastLength.Long).Show();
                                             // A new ContestMasterList starts with
                                             // IsContestPopulated false, so replacing this
                                             // fragment with it reloads the list without the
                                             // deleted contest.
                                             Android.Support.V4.App.Fragment BindDealer = new ContestMasterList();
                                             Android.Support.V4.App.FragmentTransaction bindTransaction = this.FragmentManager.BeginTransaction();
                                             bindTransaction.Replace(Resource.Id.FrameLayout1, BindDealer);
                                             bindTransaction.Commit();
                                             return;
                                         }
                                         else
                                         {
                                             progress.Hide();
                                             Toasty.Error(this.Context, result.Rows[0]["Msg"].ToString(), Android.Widget.ToastLength.Long).Show();
                                             return;
                                         }
                                     }
                                 }
                             }
                             catch (Exception ecp)
                             {
                                 // Exceptions from the delete call are shown as a toast, and the
                                 // dialog is hidden after the catch.
                                 Toasty.Error(Context, ecp.Message, ToastLength.Long).Show();
                             }
                             // Also reached when no contest has rowDrawId, because the loop then
                             // ends without returning.
                             progress.Hide();
                         })
                         .SetNegativeButton("CANCEL", (sent, args) =>
                         {
                         })
                         .SetMessage("Contest and Dealer-Multipliers associated to this contest will be deleted?")
                         .SetTitle("Transection Alert")
                         .SetCancelable(false)
                         .SetIcon(Resource.Drawable.error_cross_icon)
                         .Show();
                     };

                    // A spacer added as the row's fourth child; this local v is separate from the
                    // field of the same name.
                    View v = new View(this.Context);
                    v.SetMinimumHeight(2);
                    v.SetBackgroundColor(Android.Graphics.Color.AntiqueWhite);
                    RelativeLayout.LayoutParams prms = new RelativeLayout.LayoutParams(100, 100);
                    v.LayoutParameters = prms;

                    tblContestDetailsRow.AddView(txtDrawName);
                    tblContestDetailsRow.AddView(btnEdit);
                    tblContestDetailsRow.AddView(btnDelete);
                    tblContestDetailsRow.AddView(v);
                    tblContestDetailsRow.SetBackgroundColor(Android.Graphics.Color.Rgb(0, 172, 240));
                    // Index 0 puts each new row first, so the table shows the contests in the
                    // reverse of the order GetAllActiveDraw returned them.
                    tblContestDetails.AddView(tblContestDetailsRow, 0);
                }
                IsContestPopulated = true;
                progress.Hide();
            }
        }
    }
}
