/*
 * Checks three rules: how ManagerUtils.GetResultVersion turns update info XML into a package id
 * and version text, when Model.HasIpListChanged reports a new address list, and which texts
 * XmlWellFormedChecker accepts.
 */
using System.IO;
using Updater.Manager.App;
using Updater.Manager.Classes;
using Xunit;

namespace Updater.Manager.Tests
{
    /// <summary>
    /// Rules that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void AResultVersionJoinsPackageIdAndVersionPartsFromVersionOrRelease()
        {
            Assert.Equal("SIGN 2.1.7", ManagerUtils.GetResultVersion(
                "<Info><Version><PackageID>SIGN</PackageID><Major>2</Major><Minor>1</Minor><Revision>7</Revision></Version></Info>"));
            // Values come from Value attributes under Release, and Patches AfterRelease="True"
            // appends "+" to the parts present, here only Major 3.
            Assert.Equal("SIGN 3+", ManagerUtils.GetResultVersion(
                "<Info><Release><PackageID Value=\"SIGN\"/><Major Value=\"3\"/></Release><Patches AfterRelease=\"True\"/></Info>"));
            // With no version parts the result still keeps the space after the package id.
            Assert.Equal("SIGN ", ManagerUtils.GetResultVersion("<Info><Version><PackageID>SIGN</PackageID></Version></Info>"));
        }

        [Fact]
        public void TheListHasChangedWhenItsAddressesDifferInOrderOrNumber()
        {
            // Each model starts in an empty working folder of its own.
            Directory.SetCurrentDirectory(ProgramUnderTest.NewWorkDir());
            var model = new Model();
            var list = new PlayerList { new Player { IpAddress = "127.0.0.21" }, new Player { IpAddress = "127.0.0.22" } };
            // Two addresses count as a change against a new model's list.
            Assert.True(model.HasIpListChanged(list));

            model.PlayerList = list;
            model.PlayerList = model.PlayerList;
            Assert.False(model.HasIpListChanged(new PlayerList { new Player { IpAddress = "127.0.0.21" }, new Player { IpAddress = "127.0.0.22" } }));
            // The same addresses in reversed order count as a change.
            Assert.True(model.HasIpListChanged(new PlayerList { new Player { IpAddress = "127.0.0.22" }, new Player { IpAddress = "127.0.0.21" } }));
            Assert.True(model.HasIpListChanged(new PlayerList { new Player { IpAddress = "127.0.0.21" } }));
        }

        [Fact]
        public void AnXmlTextIsWellFormedWhateverItsCharactersOrDeclaredEncoding()
        {
            Assert.True(XmlWellFormedChecker.IsWellFormed("<Gr\u00f6\u00dfe Wert=\"\u00e4\"/>"));
            // A declared utf-16 encoding must not make an in-memory string fail the check.
            Assert.True(XmlWellFormedChecker.IsWellFormed("<?xml version=\"1.0\" encoding=\"utf-16\"?><UpdateLog/>"));
            Assert.False(XmlWellFormedChecker.IsWellFormed("<UpdateLog>"));
        }
    }
}
