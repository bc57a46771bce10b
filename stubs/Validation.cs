// Stand-in for the HP Support Framework library, which can't be had: the HP signature check,
// made with Mono's Authenticode support against Mono's certificate stores.
using System;
using System.Linq;
using Mono.Security.Authenticode;

namespace HP.SupportFramework.Common.Security
{
    public static class Validation
    {
        /// <summary>
        /// True only for an intact file whose Authenticode signature chains to a trusted root and
        /// whose signing certificate names the organisation HP Inc.
        /// </summary>
        public static bool VerifyHPSignature(string filePath)
        {
            try
            {
                AuthenticodeDeformatter deformatter = new AuthenticodeDeformatter(filePath);
                // IsTrusted() also passes a file changed after signing; Reason tells that apart.
                if (!deformatter.IsTrusted() || deformatter.Reason != 0)
                    return false;
                return deformatter.SigningCertificate.SubjectName.Split(',').Any(part => part.Trim() == "O=HP Inc.");
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
