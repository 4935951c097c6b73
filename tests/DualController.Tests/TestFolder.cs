using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DualController.Tests
{
    /// <summary>
    /// A fresh shared documents folder for each test: the SHGetFolderPath stand-in answers the
    /// folder that DC_COMMON_DOCUMENTS names.
    /// </summary>
    public abstract class TestFolder : IDisposable
    {
        protected readonly string m_strFolder;

        protected TestFolder()
        {
            m_strFolder = Path.Combine(Path.GetTempPath(), "dc-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(m_strFolder, "DualController"));
            Environment.SetEnvironmentVariable("DC_COMMON_DOCUMENTS", m_strFolder);
        }

        public void Dispose()
        {
            Directory.Delete(m_strFolder, true);
        }
    }
}
