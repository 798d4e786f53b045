/*
 * GZip-compresses outgoing WCF message bodies and restores incoming ones. Compress gzips the
 * body's UTF-8 XML into a base64 CompressedData element and keeps that form only if it is shorter,
 * then adds an empty-namespace Compressed header. Decompress acts only on messages carrying that
 * header: it decodes and gunzips the body and drops the header. Both build a new Message and copy
 * over headers and properties, because reading a body consumes it.
 */
using System;
using System.IO;
using System.Text;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Xml;
using System.ServiceModel.Dispatcher;
using ICSharpCode.SharpZipLib.GZip;

namespace JalriMex.Service.Utility
{
    public class CompressionInterceptor : IChannelMessageInspector
    {
        public void OnSend(ref Message message)
        {
            message = Compress(message);
        }
        public void OnReceive(ref Message message)
        {
            message = Decompress(message);
        }
        /// <summary>
        /// Returns a fresh instance; the interceptor keeps no state, so any clone behaves the same.
        /// </summary>
        public IChannelMessageInspector Clone()
        {
            return new CompressionInterceptor();
        }

        public Message Compress(Message message)
        {

            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            // grab the body as a string

            var bodyReader = message.GetReaderAtBodyContents();
            // Reading the body consumes it, so the original message cannot be sent after this
            // point.
            var bodyString = bodyReader.ReadOuterXml();

            // compress it with Gzip
            var sb = new StringBuilder(1024);
            using (var stringWriter = new StringWriter(sb))
            using (var xmlWriter = new XmlTextWriter(stringWriter))
            {
                // Compress
                var input = new MemoryStream();

                // Leaving this block finishes the gzip data in input; MemoryStream.ToArray still
                // works if the stream has been closed.
                using (var output = new GZipOutputStream(input))
                {
                    var bytes = Encoding.UTF8.GetBytes(bodyString);
                    output.Write(bytes, 0, bytes.Length);
                }

                // now create a base-64 encoded element to store the compressed data
                xmlWriter.WriteStartElement("CompressedData");
                xmlWriter.WriteString(Convert.ToBase64String(input.ToArray()));
                xmlWriter.WriteEndElement();
                input.Dispose();
            }
            // Compares character counts. A 300-character body whose wrapped base64 form is 180
            // characters is sent compressed, while a 60-character body that grows to 120 goes out
            // as the original XML.
            var isCompressed = sb.Length < bodyString.Length;

            var reader = new XmlTextReader(new StringReader(isCompressed ? sb.ToString() : bodyString));

            // create the new message

            var newMessage = Message.CreateMessage(message.Version, null, reader);
            // The new message starts with no headers, so the original ones are copied before the
            // Compressed marker is added.
            newMessage.Headers.CopyHeadersFrom(message);

            foreach (var propertyKey in message.Properties.Keys)
            {
                newMessage.Properties.Add(propertyKey, message.Properties[propertyKey]);
            }

            // directly copying the state doesn't work,
            // so we have to add our own message header

            if (isCompressed)
            {
                // Only the header's presence matters; its content is never read.
                var isCompressedHeader = new MessageHeader<string>("");
                newMessage.Headers.Add(isCompressedHeader.GetUntypedHeader("Compressed", ""));
            }

            return newMessage;

        }

        public Message Decompress(Message message)
        {

            // if we haven't compressed it, then don't
            // try to decompress it
            var headerIndex = message.Headers.FindHeader("Compressed", "");
            // Messages without the marker pass through untouched with their body unread, so they
            // stay usable.
            if (headerIndex == -1)
            {
                return message;
            }

            // grab inner XML
            var reader = message.GetReaderAtBodyContents();
            // ReadInnerXml yields the base64 text inside the CompressedData element, not the
            // element itself.
            var innerXml = reader.ReadInnerXml();

            // decompress
            var bytes = Convert.FromBase64String(innerXml);

            var compressedInput = new MemoryStream(bytes);
            var output = new MemoryStream();

            using (var input = new GZipInputStream(compressedInput))
            {
                var bufferSize = 8 * 1024;
                var buffer = new byte[bufferSize];
                while (true)
                {
                    var size = input.Read(buffer, 0, bufferSize);
                    // Read returns 0 only at the end of the gzip data, which ends the copy loop.
                    if (size == 0)
                    {
                        break;
                    }
                    output.Write(buffer, 0, size);
                }
            }
            var bodyString = Encoding.UTF8.GetString(output.ToArray());
            output.Dispose();

            // remove the compression header
            message.Headers.RemoveAt(headerIndex);

            var stringReader = new XmlTextReader(new StringReader(bodyString));

            var newMessage = Message.CreateMessage(message.Version, null, stringReader);

            newMessage.Headers.CopyHeadersFrom(message);
            foreach (var propertyKey in message.Properties.Keys)
            {
                newMessage.Properties.Add(propertyKey, message.Properties[propertyKey]);
            }

            return newMessage;

        }
    }
}
