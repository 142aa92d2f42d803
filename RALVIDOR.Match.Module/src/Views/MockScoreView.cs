/*
 * An IScoreView that does nothing except hold a MatchController through a plain get/set property.
 */
using RALVIDOR.Match.Module.Controllers;

namespace RALVIDOR.Match.Module.Views
{
    public class MockScoreView : IScoreView
    {
        private MatchController _controller;
        public MatchController Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }
        public MockScoreView()
        {
        }
    }
}
