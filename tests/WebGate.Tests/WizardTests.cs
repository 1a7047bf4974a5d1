/*
 * Tests the connection pieces: HttpRequest against open and password-protected stub servers, the
 * IpBookmark file round trip through separate instances, and the language command writing into the
 * shared config.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using WebGate.Model;
using WebGate.Utility;
using WebGate.ViewModel;
using WebGate.ViewModel.Commands;
using Xunit;

namespace WebGate.Tests
{
    public class WizardTests
    {
        private static async Task<HttpStatusCode> Connect(string user, string password, string port)
        {
            HttpRequest request = new HttpRequest(user, password, "127.0.0.1", port, false);
            // Requests the base address itself, which the stub answers with an empty 200 when
            // access is allowed.
            HttpResponse response = await request.SendRequestAsync(request.m_CurrentUrl, HttpRequest.RequestMethod.GET, new StringContent(""));
            return response.statusCode;
        }

        [Fact]
        public async Task ConnectAnswersOkOrAsksForSignIn()
        {
            string port, folder;
            Target.TargetServer open = TestTarget.Start(out port, out folder);
            Assert.Equal(HttpStatusCode.OK, await Connect("", "", port));
            open.Stop();

            Target.TargetServer guarded = TestTarget.Start(out port, out folder, "admin", "secret");
            // An empty user sends no Authorization header, so the guarded server answers 401.
            Assert.Equal(HttpStatusCode.Unauthorized, await Connect("", "", port));
            // A wrong password changes the Base64 value, which no longer matches the server's
            // expected header.
            Assert.Equal(HttpStatusCode.Unauthorized, await Connect("admin", "wrong", port));
            Assert.Equal(HttpStatusCode.OK, await Connect("admin", "secret", port));
            guarded.Stop();
        }

        [Fact]
        public void BookmarkIsAddedOnceAndDeletedFromTheFile()
        {
            string path = TestTarget.NewFolder() + "IpBookmark.txt";
            // The internal constructor points at a temporary file instead of the shared one from
            // Get.
            IpBookmark bookmark = new IpBookmark(path);
            TargetConfigModel target = new TargetConfigModel { BookMarkName = "127.0.0.1:8080", TargetIp = "127.0.0.1", TargetPort = "8080" };

            Assert.True(bookmark.AddInfo(target));
            // The same name again returns false and leaves the file unchanged.
            Assert.False(bookmark.AddInfo(target));
            // A new instance rereads the file, so this proves the entry was written, not just held
            // in memory.
            TargetConfigModel read = Assert.Single(new IpBookmark(path).GetInfo());
            Assert.Equal("127.0.0.1", read.TargetIp);
            Assert.Equal("8080", read.TargetPort);

            bookmark.DeleteInfo("127.0.0.1:8080");
            // After deletion the file still exists but holds no lines, so GetInfo is empty.
            Assert.Empty(new IpBookmark(path).GetInfo());
        }

        [Fact]
        public void LanguageCommandSetsTheLanguageCode()
        {
            TargetConfigModel config = new TargetConfigModel();
            TargetInfoViewModel info = new TargetInfoViewModel(new MainViewModel(), config);

            // The command receives the displayed language name, and the assert expects the code ja
            // in the shared config.
            new LanguageCommand(info).Execute("日本語");

            Assert.Equal("ja", config.CurrentLanguage);
        }
    }
}
