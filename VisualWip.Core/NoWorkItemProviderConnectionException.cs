/*
 * An exception that carries only a message and is marked serializable.
 */
using System;

namespace VisualWip.Core
{
    [Serializable]
    public class NoWorkItemProviderConnectionException : Exception
    {
        public NoWorkItemProviderConnectionException(string message) : base(message)
        {
        }
    }
}
