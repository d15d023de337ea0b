namespace Monetization.Packs
{
    /// <summary>
    /// triggers, which cause state machine to change its states
    /// </summary>
    public enum GoldPackStateMachineTrigger
    {
        /// <summary>
        /// user clicked on paypal url
        /// </summary>
        OfferPayPalButtonClicked,
        /// <summary>
        /// user clicked on fastspring url
        /// </summary>
        OfferFastSpringButtonClicked,
        /// <summary>
        /// url sucessfully opened. signal is expected from URL
        /// </summary>
        UrlOpened,
        /// <summary>
        /// offer window was shown
        /// </summary>
        OfferShow,
        /// <summary>
        /// user clicker on button "already have key" on offer window
        /// </summary>
        OfferAlreadyHaveKeyClicked,
        /// <summary>
        /// user clicked on close button on oferr window
        /// </summary>
        CloseClicked,
        /// <summary>
        /// user types any symbol in textbox
        /// </summary>
        EnterKeyTyping,
        /// <summary>
        /// user clicked on button "get key" on enter key window
        /// </summary>
        EnterKeyGetKey,
        /// <summary>
        /// user clicked on button "Don't hesitate! Log in and get a free key right away!" on key window
        /// </summary>
        EnterKeyGetFreeKey,
        /// <summary>
        /// user entered correct key
        /// </summary>
        EnterKeyAccept,
        /// <summary>
        /// user opens form key input after installing pack
        /// </summary>
        EnterKeyInstalledShow,
        /// <summary>
        /// user clicked on button "cool" on success dialog window
        /// </summary>
        SuccessDialogOkClicked,
        /// <summary>
        /// automatic show of success dialog
        /// </summary>
        SuccessDialogShow,
        /// <summary>
        /// pack is acivated, pack is installed, user got its success dialog
        /// </summary>
        CompletedEventFired,
        /// <summary>
        /// user clicked on button "Have a friend interested in SELVIRO? ..." on discount offer window and is successfully redirected to referal url
        /// </summary>
        OpenedReferalUrl
    }
}
