// Stand-in for the ad SDK, which is not here, written for this project from AdDislike's calls:
// the callback the Java side calls when the user picks an option in the dislike dialog.
using UnityEngine;

namespace ByteDance.Union
{
    public interface IDislikeInteractionListener
    {
        void OnSelected(int position, string value);
    }

    public sealed class DislikeInteractionCallback : AndroidJavaProxy
    {
        private readonly IDislikeInteractionListener listener;

        public DislikeInteractionCallback(IDislikeInteractionListener listener) : base("DislikeInteractionCallback")
        {
            this.listener = listener;
        }

        // Called by the Java side with the option the user picked.
        private void onSelected(int position, string value)
        {
            listener.OnSelected(position, value);
        }
    }
}
