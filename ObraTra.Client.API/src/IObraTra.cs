/*
 * Host contract that display code uses to add and drop live-tag and historian subscribers for each
 * display child and named connection, plus scaling state.
 */
using System.Windows.Media;

namespace ObraTra.Client.API
{
    public interface IObraTra
    {
        ScaleTransform RootTransform { get; }

        bool Subscribe(object displayChild, ITagValueUpdateSubscriber subscriber, string connectionName);
        bool UnSubscribe(object displayChild, string connectionName);
        bool ShuttingDown { get; }

        bool FTHRealTimeSubscribe(object displayChild, IHisTagValueUpdateSubscriber subscriber, string connectionName);
        bool FTHRealTimeUnSubscribe(object displayChild, string connectionName);
    }
}
