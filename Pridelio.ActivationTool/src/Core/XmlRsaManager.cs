/*
 * Checks XML signatures and encrypts XML documents with one RSA key, which the constructor loads
 * from the Base64 CSP blob held in a field. VerifyXmlSignature needs exactly one matching element,
 * checks it against that key and turns any failure into false after logging it. Encrypt saves the
 * document to a memory stream, then encrypts it in 32-byte chunks and writes the blocks one after
 * another.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Pridelio.ActivationTool.Core {
    /// <summary>
    /// Class provides methods for Rsa manipulation
    /// </summary>
    internal class XmlRsaManager {
        private readonly RSACryptoServiceProvider rsa;
        /// <summary>
        /// The field initializer runs before the constructor body, so this string is already set
        /// when ImportCspBlob reads it.
        /// </summary>
        private readonly string publicKey = CallerValidator.al(394621336);

        public XmlRsaManager() {
            this.rsa = new RSACryptoServiceProvider();
            this.rsa.ImportCspBlob(Convert.FromBase64String(this.publicKey));
        }

        internal virtual bool VerifyXmlSignature(XmlDocument doc) {
            bool verifyResult = false;
            try {
                var sxml = new SignedXml(doc);
                var snl = doc.GetElementsByTagName(CallerValidator.al(394621715));
                // Zero or several matches are both rejected, so an ambiguous document never
                // reaches CheckSignature.
                if (snl.Count == 0) {
                    throw new CryptographicException(CallerValidator.al(394621731));
                }
                if (snl.Count > 1) {
                    throw new CryptographicException(CallerValidator.al(394621798));
                }

                sxml.LoadXml((XmlElement)snl[0]);
                verifyResult = sxml.CheckSignature(this.rsa);
            } catch (Exception ex) {
                LoggerHelper.LogError(ex.Message, ex);
            }

            return verifyResult;
        }

        internal void Encrypt(XmlDocument doc, Stream outputStream) {
            MemoryStream msIn = new MemoryStream();
            try {
                doc.Save(msIn);
                // doc.Save leaves msIn positioned at its end; the private overload rewinds it
                // before reading.
                this.Encrypt(msIn, outputStream);
            } finally {
                if (msIn != null) {
                    msIn.Dispose();
                }
            }
        }

        private void Encrypt(Stream inputStream, Stream outputStream) {
            Encrypt(inputStream, outputStream, 32);
        }

        /// <summary>
        /// Each chunk is encrypted on its own with PKCS#1 v1.5 padding, so each output block is as
        /// long as the key modulus. A 70-byte input gives chunks of 32, 32 and 6 bytes and three
        /// blocks.
        /// </summary>
        private void Encrypt(Stream inputStream, Stream outputStream, int blockSize) {
            if (inputStream.CanSeek) {
                inputStream.Seek(0, SeekOrigin.Begin);
            }

            var block = new byte[blockSize];
            int nLength;
            while ((nLength = inputStream.Read(block, 0, block.Length)) > 0) {
                // Copying exactly nLength bytes keeps a short final chunk free of stale bytes left
                // from the previous read.
                var dBlock = new byte[nLength];
                Array.Copy(block, dBlock, nLength);
                var enc = this.rsa.Encrypt(dBlock, false);
                outputStream.Write(enc, 0, enc.Length);
            }
            // The output stream is rewound for the caller, so it must be seekable.
            outputStream.Seek(0, SeekOrigin.Begin);
        }
    }
}
