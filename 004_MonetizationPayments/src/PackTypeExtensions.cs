/*
 * Translates a pack type into its snake_case analytics label. Thirteen pack types have labels. Any
 * other value throws ArgumentOutOfRangeException, so a PackType without a case here breaks every
 * call that passes it.
 */
using System;

namespace Monetization.Payments
{
    public static class PackTypeExtensions
    {
        public static string ToAnalyticsString(this PackType packType)
        {
            switch (packType)
            {
                case PackType.KingLevel:
                    return "king_level";
                case PackType.SuperSale:
                    return "super_sale";
                case PackType.Gold:
                    return "gold";
                case PackType.RemoveBranding:
                    return "remove_branding";
                case PackType.Subtitles:
                    return "subtitles";
                case PackType.SuperSpeed:
                    return "super_speed";
                case PackType.Web:
                    return "web";
                case PackType.Mp3:
                    return "mp3";
                case PackType.Mega:
                    return "mega";
                case PackType.Infinite:
                    return "infinite";
                case PackType.Premium:
                    return "premium";
                // The label reverses the word order: ConversionPremium becomes premium_conversion,
                // not conversion_premium.
                case PackType.ConversionPremium:
                    return "premium_conversion";
                // The Fvd prefix is kept as fvd_remove_branding, so this label stays distinct from
                // the plain remove_branding.
                case PackType.FvdRemoveBranding:
                    return "fvd_remove_branding";
                default:
                    throw new ArgumentOutOfRangeException("packType", packType, null);
            }
        }
    }
}
