/*
 * Common input for connection operations: a cancellation token, the feedback callbacks and a
 * first-try flag.
 */
using System.Threading;

namespace Application.Core.Models
{
    public class ConnectionInputModel
    {
        public CancellationToken Token { get; set; }
        public ConnectionFeedbackModel ConnectionFeedback { get; set; }
        public bool IsFirstTryConnection { get; set; }
    }
}
