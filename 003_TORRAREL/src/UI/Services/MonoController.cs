/*
 * Keeps three colon-separated values from the decrypted AppConfig.Global.SAC in static fields and
 * writes encrypted replacements to two HKCU registry values. Init must run before the other
 * methods, which read these fields. Saves do not update the fields, so IsEnb and ChkSv keep
 * reflecting the last Init. An empty encryption result skips the write.
 */
using Microsoft.Win32;
using System;

using Domain.Encryption;
using Domain.Configuration;
using Common.Extensions;

namespace UI.Services
{
    internal static class MonoController
    {
        private static string _u;
        private static string _p;
        private static string _o;

        internal static void Init()
        {
            var sac = DataProtection.Decrypt(AppConfig.Global.SAC);
            if (sac.IsNullOrEmpty())
            {
                sac = CaesarUtils.Caesar("", -29);
            }

            // Init expects at least three parts; for example, "a:b:1" gives _u "a", _p "b" and _o
            // "1", and IsEnb then returns true.
            var split = sac.Split(':');

            _u = split[0];
            _p = split[1];
            _o = split[2];
        }

        internal static bool IsEnb()
        {
            return _o == "1";
        }

        internal static void EnbSv()
        {
            var enc = DataProtection.Encrypt(_u + ":" + _p + ":1");
            if (enc.IsNullOrEmpty())
            {
                return;
            }

            SvSac(enc);
        }

        internal static void DsbSv()
        {
            var enc = DataProtection.Encrypt(_u + ":" + _p + ":0");
            if (enc.IsNullOrEmpty())
            {
                return;
            }

            SvSac(enc);
        }

        internal static void StSv(string newSvCrd)
        {
            // newSvCrd supplies the first two parts, and the current third value is kept.
            var enc = DataProtection.Encrypt(newSvCrd + ":" + _o);
            if (enc.IsNullOrEmpty())
            {
                return;
            }

            SvSac(enc);
        }

        internal static bool ChkSv(string u, string p)
        {
            return (u == _u) && (p == _p);
        }

        internal static void SvSac(string sac)
        {
            // The same encrypted value is written to both keys.
            Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\GlobalAMSDK", "SAC", sac);
            Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "SAC", sac);
        }
    }
}
