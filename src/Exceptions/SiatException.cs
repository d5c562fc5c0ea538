/*
 * Wraps a SiatFault and uses its faultstring as the message; a null fault throws
 * NullReferenceException during construction.
 */
using System;
using LibreriaConexion.Classes;

namespace LibreriaConexion.Exceptions
{
    public class SiatException : Exception
    {
        public SiatFault fault;

        public SiatException(SiatFault fault) : base(fault.faultstring)
        {
            this.fault = fault;
        }
    }
}
