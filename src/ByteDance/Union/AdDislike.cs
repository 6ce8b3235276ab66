/*
 * Wraps an Android-side ad object and forwards both the dislike dialog and its callback
 * registration to it by Java method name.
 */
using UnityEngine;
namespace ByteDance.Union
{
    public sealed class AdDislike
    {
        private readonly AndroidJavaObject ad;
        /// <summary>
        /// Internal, so only code in this assembly can wrap an ad object.
        /// </summary>
        internal AdDislike(AndroidJavaObject ad)
        {
            this.ad = ad;
        }

        /// <summary>
        /// 显示原生广告的关闭
        /// </summary>
        public void ShowDislikeDialog()
        {
            ad.Call("showDislikeDialog");
        }

        /// <summary>
        /// 设置 [不感兴趣] 回调事件
        /// </summary>
        public void SetDislikeInteractionCallback(IDislikeInteractionListener listener)
        {
            var callback = new DislikeInteractionCallback(listener);
            ad.Call("setDislikeInteractionCallback", callback);
        }
    }
}
