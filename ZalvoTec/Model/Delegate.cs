/*
 * Declares two int-returning delegate types: one takes object, one double.
 */
namespace ZalvoTec.Model
{
    public delegate int WorkerDelegate(object obj);
    public delegate int WorkerDelegateSalesBack(double obj);
}
