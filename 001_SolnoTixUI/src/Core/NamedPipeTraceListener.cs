/*
 * Sends trace output to a client of an outbound named pipe. The constructor starts waiting for a
 * connection without blocking. Until a client connects, WriteLine only stores lines in a buffer.
 * The connection callback then writes the buffer to the pipe and lets later lines go straight to
 * the pipe.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Text;

namespace SolnoTix.UI.Core
{
    class NamedPipeTraceListener : TraceListener
    {
        private readonly NamedPipeServerStream _stream;
        private StreamWriter _writer;
        private bool _readyTowrite;
        private readonly StringBuilder _errors = new StringBuilder();

        public NamedPipeTraceListener(string name)
        {
            _stream = new NamedPipeServerStream(name, PipeDirection.Out, 100, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            _stream.BeginWaitForConnection(WaitForConnectionCallBack, null);
        }
       
        private void WaitForConnectionCallBack(IAsyncResult iar)
        {
            _stream.EndWaitForConnection(iar);
            _writer = new StreamWriter(_stream);
            _writer.AutoFlush = true;            
            _writer.WriteLine(_errors.ToString());
            // Set only after the buffered text is written, so lines written directly follow the
            // earlier ones.
            _readyTowrite = true;
        }

        /// <summary>
        /// Text passed to Write is dropped; only WriteLine reaches the pipe or the buffer.
        /// </summary>
        public override void Write(string message)
        {
            
        }

        public override void WriteLine(string message)
        {
            if (_readyTowrite)
            {
                _writer.WriteLine(message);
            }
            _errors.AppendLine(message);
        }

        protected override void Dispose(bool disposing)
        {
            _errors.Clear();
            _writer?.Dispose();
            base.Dispose(disposing);
        }
    }
}
