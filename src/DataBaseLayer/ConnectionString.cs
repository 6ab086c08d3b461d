/*
 * Declares an empty internal class holding only a parameterless constructor.
 */
namespace AccountingContestManagementSystem.DataBaseLayer
{
    class ConnectionString
    {
        public ConnectionString()
        {
        }
    }
}
