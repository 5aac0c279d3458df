/*
 * Checks that CommonErrors messages, read directly or through an IDCardException, switch text when
 * CommonParameters.CurrentLanguage changes, for known codes and an unknown one.
 */
using QuaviNor;
using Xunit;

namespace Security.Tests
{
    public class MessagesTests
    {
        [Fact]
        public void MessagesFollowTheCurrentLanguage()
        {
            // CurrentLanguage is shared static state, so it is saved here and restored in finally;
            // otherwise a failed assertion would leave later tests in the wrong language.
            string language = CommonParameters.CurrentLanguage;
            try
            {
                CommonParameters.CurrentLanguage = "en";
                Assert.Equal("Wrong PIN submitted. 2 attempts left (-63C2).", CommonErrors.GetLocalizedMessage("-63C2"));
                Assert.Equal("Unknown Exception (-999).", CommonErrors.GetLocalizedMessage("-999"));
                CommonParameters.CurrentLanguage = "ar";
                Assert.Equal(" .(-1) الرقم السري غير صحيح", CommonErrors.GetLocalizedMessage(CommonErrors.E_WRONG_PIN));
                Assert.Equal(" .(-999) خطأ غير معروف", CommonErrors.GetLocalizedMessage("-999"));
                // The exception's Message must match the text for the current language.
                Assert.Equal(" .(-4) لا يوجد أي قارئ بطاقة متصل بالجهاز", new IDCardException("-4").Message);
            }
            finally
            {
                CommonParameters.CurrentLanguage = language;
            }
        }
    }
}
