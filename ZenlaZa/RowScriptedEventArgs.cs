/*
 * Carries one piece of generated SQL text, fixed at construction and read-only afterwards, to
 * RowScripted handlers.
 */
using System;

namespace ZenlaZa
{
    public class RowScriptedEventArgs : EventArgs
    {
        private string _sql;

        public RowScriptedEventArgs(string sql)
        {
            _sql = sql;
        }

        public string SQL
        {
            get
            {
                return _sql;
            }
        }
    }
}
