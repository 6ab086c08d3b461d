/*
 * Pairs a data table with an integer total amount.
 */
using System.Data;

namespace AccountingContestManagementSystem.DataBaseLayer
{
    public class Crossing
    {
        public DataTable CrossingTable { get; set; }
        public int TotalAmount { get; set; }
    }
}
