/*
 * An exception that carries a numeric error code alongside its message; only code in this assembly
 * can create one.
 */
using System;

namespace ECATCfg
{
    public class ECATException : Exception
    {
        private int m_code;

        internal ECATException(int code, string msg)
            : base(msg)
        {
            m_code = code;
        }

        public int Code
        {
            get { return m_code; }
        }
    }
}
