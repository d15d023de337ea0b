namespace Monetization.Packs
{
    /// <summary>
    /// Selling states of the gold pack flow. The FromDiscount variants repeat their base states so
    /// that closing or returning leads back to the discount branch.
    /// </summary>
    public enum GoldPackSellingState
    {
        /// <summary>
        /// just initialized
        /// </summary>
        Initial,
        /// <summary>
        /// Offer window was shown
        /// </summary>
        Offer,
        /// <summary>
        /// offer window was closed and user opens paypal url
        /// </summary>
        OpenPayPalUrl,
        /// <summary>
        /// offer window was closed and user opens fastspring url
        /// </summary>
        OpenFastSpringUrl,
        /// <summary>
        /// value, which indicates, that user clicked referal button and we are opening referal webpage
        /// </summary>
        OpenReferalUrl,
        /// <summary>
        /// offer window was closed and enter key window is shown
        /// </summary>
        EnterKey,
        /// <summary>
        /// user typing key and we check its symbols
        /// </summary>
        EnterKeyTyping,
        /// <summary>
        /// discount offer window is shown
        /// </summary>
        DiscountOffer,
        /// <summary>
        /// offer discount window was closed and user opens paypal url
        /// </summary>
        OpenPayPalUrlFromDiscount,
        /// <summary>
        /// offer discount window was closed and user opens fastspring url
        /// </summary>
        OpenFastSpringUrlFromDiscount,
        /// <summary>
        /// offer discount window was closed and enter key window is shown
        /// </summary>
        EnterKeyFromDiscount,
        /// <summary>
        /// user typing key and we check its symbols
        /// </summary>
        EnterKeyTypingFromDiscount,
        /// <summary>
        /// key was accepted and we show success dialog
        /// </summary>
        EnterKeyAccept,
        /// <summary>
        /// enter key window was reopened after pack was installed
        /// </summary>
        EnterKeyInstalled,
        /// <summary>
        /// success dialog is shown
        /// </summary>
        SuccessDialog,
        /// <summary>
        /// final
        /// </summary>
        Completed
    }
}
