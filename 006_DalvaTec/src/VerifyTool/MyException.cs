/*
 * Exception type that carries only a message to the base Exception.
 */
using System;

namespace DalvaTec.VerifyTool
{
    public class MyException : System.Exception
    {
        public MyException(string message) : base(message) { }
    }
}
