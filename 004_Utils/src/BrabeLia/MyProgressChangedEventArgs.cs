/*
 * Progress event data that carries a percentage and an arbitrary state object, both fixed at
 * construction.
 */
using System;

namespace BrabeLia
{
    /// <summary>
    /// 后台任务进度（百分比与提示文字）
    /// </summary>
    public class MyProgressChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The percentage is stored as given, with no range check.
        /// </summary>
        public MyProgressChangedEventArgs(int progressPercentage, object userState)
        {
            ProgressPercentage = progressPercentage;
            UserState = userState;
        }

        public int ProgressPercentage { get; }
        public object UserState { get; }
    }
}
