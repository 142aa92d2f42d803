/*
 * Pairs a WPF shell JumpTask with an order number and a callback. The two-argument constructor
 * sets only the order and the callback, so Task stays null until it is assigned.
 */
using System.Windows.Shell;

namespace RALVIDOR.Contract
{
    public class JumpTaskItem
    {
        public JumpTaskItem()
        {

        }

        public JumpTaskItem(int orderParam, JumpTaskCallback callbackParam)
        {
            JumpTaskItemOrder = orderParam;
            JumpTaskItemCallback = callbackParam;
        }

        public int JumpTaskItemOrder { get; set; }

        public JumpTask Task { get; set; }

        public JumpTaskCallback JumpTaskItemCallback { get; set; }
    }
}
