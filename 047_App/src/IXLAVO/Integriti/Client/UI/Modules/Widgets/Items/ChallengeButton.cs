/*
 * Buttons that answer an operator challenge held by the current widget context, either allowing or
 * denying it. On click, the base class sends the challenge's ids and the subclass's allow flag to
 * the alert services. The button is enabled only while the bound challenge's status is still
 * Unknown. The two subclasses differ only in their default label and the flag they return.
 */
using System.Windows.Forms;
using App.Schematics;
using IXLAVO.Integriti.Client.UI.Modules.Widgets.Contexts;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Client.UI.Modules.Widgets.Items
{
    public abstract class ChallengeButton : ButtonItem
    {
        protected override void OnButtonClick()
        {
            var context = ContextCache.CurrentContext as ChallengeWidgetContext;
            if (context == null)
                return;
            ClientContext.ClientSession.Services.AlertServices.UpdateOperatorChallenge(context.Challenge.ID, context.Challenge.ControllerID, context.Challenge.ControllerEventID, context.Challenge.User.ID, ChallengeAllowType());
            base.OnButtonClick();
        }

        public override Control CreateControl()
        {
            base.CreateControl();
            // The button starts disabled; OnBoundContextChanged enables it once a challenge with
            // status Unknown is bound.
            m_button.Enabled = false;
            return m_button;
        }

        /// <summary>
        /// True allows the challenge and false denies it; the value is passed as the last argument
        /// to UpdateOperatorChallenge.
        /// </summary>
        protected abstract bool ChallengeAllowType();
        protected override void OnBoundContextChanged()
        {
            base.OnBoundContextChanged();
            var context = ContextCache.CurrentContext as ChallengeWidgetContext;
            // Once the challenge has any status other than Unknown, or no challenge context is
            // bound, the button stays disabled.
            m_button.Enabled = context != null && context.Challenge.Status == ChallengeResponse.ChallengeStatus.Unknown;
        }
    }

    public class ChallengePassButton : ChallengeButton
    {
        public override Control CreateControl()
        {
            if (string.IsNullOrWhiteSpace(ButtonLabel))
                ButtonLabel = TS.Translate("Allow");
            return base.CreateControl();
        }
        protected override bool ChallengeAllowType()
        {
            return true;
        }
    }
    public class ChallengeFailButton : ChallengeButton
    {
        public override Control CreateControl()
        {
            if (string.IsNullOrWhiteSpace(ButtonLabel))
                ButtonLabel = TS.Translate("Deny");
            return base.CreateControl();
        }
        protected override bool ChallengeAllowType()
        {
            return false;
        }
    }
}
