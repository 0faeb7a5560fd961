/*
 * Checks three things: the caption text that GlobalInfo.ToString builds, with its Yes or No word
 * taken from the string resources; that a binary-serialized copy of a record matches the original
 * field by field; and that an unknown resource name gives null.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using RentaZo.Common;
using RentaZo.SharedData;
using Xunit;

namespace RentaZo.SharedData.Tests
{
    /// <summary>
    /// Stands in for a caller's subclass of GlobalInfo.
    /// </summary>
    [Serializable]
    public class TestInfo : GlobalInfo
    {
    }

    public class GlobalInfoTests
    {
        /// <summary>
        /// A fixed Guid, so the expected text can include it.
        /// </summary>
        private static readonly Guid guid = new Guid("0f8fad5b-d9cb-469f-a165-70867728950e");

        /// <summary>
        /// Fills the record with non-default values, so that a field lost in the copy would show;
        /// only the read-only flag changes between cases.
        /// </summary>
        private static TestInfo NewRecord(bool readOnly)
        {
            return new TestInfo
            {
                Version = 7,
                Name = "Glossary",
                Guid = guid,
                OriginalGuid = new Guid("7c9e6679-7425-40de-944b-e07fc1f90ae7"),
                AuthorInfo = "Ann",
                Description = "Terms",
                ClientID = "C1",
                ProjectID = "P2",
                DefaultDomain = "Law",
                DefaultSubject = "Contracts",
                Directory = "dir",
                Url = "http://example.invalid/",
                AvailableOffline = true,
                Status = GlobalInfo.StatusEnum.NoLongerRegisteredOnServer,
                ReadOnly = readOnly
            };
        }

        [Theory]
        [InlineData(true, "Yes")]
        [InlineData(false, "No")]
        public void ToStringPrintsLocalizedCaptionLines(bool readOnly, string word)
        {
            // The expected text ends each line with CRLF and leaves out OriginalGuid, Directory,
            // Url, AvailableOffline and Status, so printing any of them would fail this test.
            Assert.Equal(
                "Version: 7\r\nName: Glossary\r\nGuid: " + guid + "\r\nAuthor: Ann\r\nDescription: Terms\r\n" +
                "Client ID: C1\r\nProject ID: P2\r\nDefault domain: Law\r\nDefault subject: Contracts\r\n" +
                "Read only: " + word + "\r\n",
                NewRecord(readOnly).ToString());
        }

        [Fact]
        public void SerializedCopyKeepsEveryField()
        {
            var original = NewRecord(true);
            var formatter = new BinaryFormatter();
            var stream = new MemoryStream();
            formatter.Serialize(stream, original);
            // Rewinds the stream so that Deserialize reads from the first byte written.
            stream.Position = 0;
            var copy = (TestInfo)formatter.Deserialize(stream);

            // GetFields with no binding flags returns only public fields, so properties and
            // non-public fields are not compared here.
            foreach (FieldInfo field in typeof(GlobalInfo).GetFields())
                Assert.Equal(field.GetValue(original), field.GetValue(copy));
        }

        [Fact]
        public void GetStringOfUnknownNameIsNull()
        {
            // Common.Missing is a name the resources are expected not to hold.
            Assert.Null(RentaZoResourceManager.Instance.GetString(typeof(GlobalInfo).Assembly, "Common.Missing"));
        }
    }
}
