using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;

namespace ZeusPOS.Helpers
{
    /// <summary>
    /// An automation peer that reports the given control type and no children, so that UI
    /// automation clients do not walk the window's whole tree.
    /// </summary>
    public class MockAutomationPeer : FrameworkElementAutomationPeer
    {
        private readonly AutomationControlType controlType;

        public MockAutomationPeer(FrameworkElement owner, AutomationControlType controlType)
            : base(owner)
        {
            this.controlType = controlType;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return controlType;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            return new List<AutomationPeer>();
        }
    }
}
