/*
 * Internal choice between Immediate and Deferred evaluation.
 */
namespace ObraTra.Client.Framework
{
    internal enum EvaluationMode
    {
        Immediate,
        Deferred,
    }
}
