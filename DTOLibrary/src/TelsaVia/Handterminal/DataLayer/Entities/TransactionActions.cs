/*
 * Members are numbered 0 to 5 in declared order, so reordering changes their values.
 */
namespace TelsaVia.Handterminal.DataLayer.Entities
{
    public enum TransactionActions
    { 
        StockTaking,
        Print,
        PrintQue,
        Change,
        Campain,
        Complaint
    }
}
