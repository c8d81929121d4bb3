/*
 * ILogger whose methods all have empty bodies, so messages at every level are discarded; it can be
 * supplied wherever an ILogger is required and no log output is wanted.
 */
using TalsaTix.Tool.Abstractions;

namespace TalsaTix.Tool.Infrastructure.Logger
{
    public class MockLogger : ILogger
    {
        public void Error(string message)
        {
        }

        public void Error(string format, string message)
        {
        }

        public void Debug(string message)
        {
        }

        public void Debug(string format, string message)
        {
        }

        public void Info(string message)
        {
        }

        public void Info(string format, string message)
        {
        }

        public void Warn(string message)
        {
        }

        public void Warn(string format, string message)
        {
        }

        public void Fatal(string message)
        {
        }

        public void Fatal(string format, string message)
        {
        }
    }
}
