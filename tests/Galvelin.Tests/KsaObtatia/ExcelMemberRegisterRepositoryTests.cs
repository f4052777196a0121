/*
 * Checks that ExcelMemberRegisterRepository, given a folder that was never created, lets
 * DirectoryNotFoundException escape from GetAllMemberRegisterRecords instead of returning an empty
 * list.
 */
using System;
using System.IO;
using Galvelin.Connect.Services.Obtatia.Repositories.Excel;
using Xunit;

namespace Galvelin.Tests.KsaObtatia
{
    public class ExcelMemberRegisterRepositoryTests
    {
        [Fact]
        public void AMemberRegisterFolderThatCannotBeReadIsAFailureNotAnEmptyList()
        {
            var folder = Path.Combine(Path.GetTempPath(), "member-register-" + Guid.NewGuid().ToString("N"));
#pragma warning disable CS0618 // the repository is marked obsolete
            var repository = new ExcelMemberRegisterRepository(folder);
#pragma warning restore CS0618

            Assert.Throws<DirectoryNotFoundException>(() => repository.GetAllMemberRegisterRecords());
        }
    }
}
