using System;
using TORRAREL.Domain.Config;
using TORRAREL.Domain.Encryption;
using TORRAREL.Domain.Rebrands;
using TORRAREL.Shared.Extensions;

namespace TORRAREL.UI.Services
{
    internal static class MonoController
    {
        internal static void Init()
        {
            var sav = DataProtection.Decrypt(Registry.App.SAC);

            if (StringExtensions.IsNullOrEmpty(sav))
            {
                sav = CaesarUtils.Caesar("", -29);
            }

            var arr = sav.Split(':');
            _u = arr[0];
            _p = arr[1];
            _o = arr[2];
        }

        internal static bool IsEnb()
        {
            return _o == "1";
        }

        internal static void EnbSv()
        {
            var newSvVal = DataProtection.Encrypt(_u + ":" + _p + ":1");
            if (StringExtensions.IsNullOrEmpty(newSvVal))
            {
                return;
            }

            SvSac(newSvVal);
        }

        internal static void DsbSv()
        {
            var newSvVal = DataProtection.Encrypt(_u + ":" + _p + ":0");
            if (StringExtensions.IsNullOrEmpty(newSvVal))
            {
                return;
            }
            SvSac(newSvVal);
        }

        internal static void StSv(string newSvCrd)
        {
            var newSvVal = DataProtection.Encrypt(newSvCrd + ":" + _o);
            if (StringExtensions.IsNullOrEmpty(newSvVal))
            {
                return;
            }

            SvSac(newSvVal);
        }

        internal static bool ChkSv(string u, string p)
        {
            return u == _u && p == _p;
        }

        internal static void SvSac(string sac)
        {
            Microsoft.Win32.Registry.SetValue(System.IO.Path.Combine(@"HKEY_LOCAL_MACHINE\SOFTWARE", RebrandManager.BrandInfo.DefaultDirName), "SAC", sac);
        }

        #region Fields

        private static string _u;
        private static string _p;
        private static string _o;

        #endregion
    }
}
