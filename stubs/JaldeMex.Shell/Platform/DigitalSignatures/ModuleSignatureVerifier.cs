// Stand-in for the maker's signature platform: holds the allowed RSA public keys and checks a module against its "<module>.sig" file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JaldeMex.Platform.DigitalSignatures
{
    /// <summary>
    /// A module passes only when "&lt;module path&gt;.sig" (base64 text or raw bytes) is an RSA PKCS#1 v1.5
    /// signature over the SHA-256 of the module file that verifies with one of the allowed public keys.
    /// </summary>
    internal sealed class ModuleSignatureVerifier
    {
        private readonly object _sync = new object();
        private readonly List<string> _publicKeys = new List<string>();

        public int KeyCount
        {
            get { lock (_sync) { return _publicKeys.Count; } }
        }

        /// <summary>Adds an RSA XML key (public part only). Returns false with a reason when the text is not a usable key.</summary>
        public bool AddPublicKey(string keyXml, out string reason)
        {
            if (string.IsNullOrWhiteSpace(keyXml))
            {
                reason = "empty public key";
                return false;
            }
            string publicOnly;
            try
            {
                using (RSA rsa = RSA.Create())
                {
                    rsa.FromXmlString(keyXml.Trim());
                    publicOnly = rsa.ToXmlString(false);
                }
            }
            catch (Exception ex) when (ex is CryptographicException || ex is FormatException || ex is System.Xml.XmlException || ex is System.Security.XmlSyntaxException || ex is ArgumentException)
            {
                reason = "unreadable public key: " + ex.Message;
                return false;
            }
            lock (_sync)
            {
                if (!_publicKeys.Contains(publicOnly))
                {
                    _publicKeys.Add(publicOnly);
                }
            }
            reason = null;
            return true;
        }

        /// <summary>True when the module's signature file verifies with an allowed key; otherwise false and the reason.</summary>
        public bool Verify(string modulePath, out string reason)
        {
            string[] keys;
            lock (_sync)
            {
                keys = _publicKeys.ToArray();
            }
            if (keys.Length == 0)
            {
                reason = "no allowed public keys are loaded";
                return false;
            }
            string signaturePath = modulePath + ".sig";
            if (!File.Exists(signaturePath))
            {
                reason = "no signature file " + Path.GetFileName(signaturePath);
                return false;
            }
            byte[] hash;
            List<byte[]> candidates;
            try
            {
                using (SHA256 sha = SHA256.Create())
                using (FileStream stream = new FileStream(modulePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                {
                    hash = sha.ComputeHash(stream);
                }
                candidates = ReadSignatureCandidates(File.ReadAllBytes(signaturePath));
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                reason = "cannot read module or signature: " + ex.Message;
                return false;
            }
            foreach (string key in keys)
            {
                foreach (byte[] signature in candidates)
                {
                    try
                    {
                        using (RSA rsa = RSA.Create())
                        {
                            rsa.FromXmlString(key);
                            if (rsa.VerifyHash(hash, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
                            {
                                reason = null;
                                return true;
                            }
                        }
                    }
                    catch (CryptographicException)
                    {
                        // A signature of the wrong size for this key: try the next key or form.
                    }
                }
            }
            reason = "signature does not verify with any allowed public key";
            return false;
        }

        /// <summary>The signature file as raw bytes, plus its base64 decoding when the text is base64.</summary>
        private static List<byte[]> ReadSignatureCandidates(byte[] fileBytes)
        {
            List<byte[]> candidates = new List<byte[]> { fileBytes };
            string text = Encoding.ASCII.GetString(fileBytes).Trim();
            if (text.Length > 0)
            {
                try
                {
                    candidates.Insert(0, Convert.FromBase64String(text));
                }
                catch (FormatException)
                {
                    // Not base64: only the raw bytes are tried.
                }
            }
            return candidates;
        }
    }
}
