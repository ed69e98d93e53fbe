/*
 * Reports an error to the article web service, tagged with the device owner's phone number, or
 * "-1" when none is set.
 */
using Microsoft.WindowsMobile.Status;

namespace SeldeVel
{
    class SetErrorMessage
    {
        static articleService.SeldeVelArticleService svc = 
            new articleService.SeldeVelArticleService();

        internal static void SetError(
            string nsid
            , string page
            , string message
            )
        {
            // Any exception from reading the number or calling the service is caught and ignored,
            // so callers never see it.
            try
            {
                string phonenumber = SystemState.OwnerPhoneNumber;
                if (phonenumber == null || phonenumber == string.Empty)
                    phonenumber = "-1";

                svc.SetError_New(phonenumber, nsid, page, message);
            }
            catch
            { }
        }
    }
}
