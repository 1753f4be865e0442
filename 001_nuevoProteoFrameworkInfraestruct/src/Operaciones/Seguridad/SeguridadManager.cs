/*
 * Groups string and file encryption helpers that keep no state, so each call is independent. The
 * one-argument Encriptar and DesEncriptar only Base64-encode and decode UTF-16 text. The
 * two-argument versions derive a Triple DES key from the MD5 hash of a passphrase and return
 * Base64 ciphertext, or an empty string on any error. EncriptarArchivo and DesencriptarArchivo
 * stream a file through Rijndael with a key and IV taken as UTF-8 bytes; their two-argument
 * overloads pass built-in literals. EncriptarBinario and DesencriptarBinario load a whole file and
 * apply Triple DES with a key taken from the MD5 hash of a built-in literal.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace nuevoProteo.Framework.Infraestructura.Operaciones.Seguridad
{
	[Serializable]
	public class SeguridadManager
	{

		#region Constructores

		public SeguridadManager() {}

		#endregion


        /// <summary>
        /// Only the one-argument DesEncriptar reverses this, since both use Encoding.Unicode
        /// (UTF-16LE). For example, "A" becomes the bytes 41 00 and the Base64 string "QQA=".
        /// </summary>
        public string Encriptar(string _cadenaAencriptar)
        {
            return Convert.ToBase64String(Encoding.Unicode.GetBytes(_cadenaAencriptar));
        }

        /// <summary>
        /// MD5 gives 16 bytes, which Triple DES accepts as a two-part key. With ECB and PKCS7, the
        /// same text and passphrase always produce the same Base64 string, and DesEncriptar(texto,
        /// keyToken) reverses it.
        /// </summary>
        public string Encriptar(string texto, string keyToken)
        {
            try
            {
                byte[] keyArray;
                byte[] Arreglo_a_Cifrar = UTF8Encoding.UTF8.GetBytes(texto);

                //Se utiliza la implementación MD5CryptoServiceProvider
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();

                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(keyToken));
                hashmd5.Clear();

                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();

                tdes.Key = keyArray;
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;

                //Transformamos la cadena.
                ICryptoTransform cTransform = tdes.CreateEncryptor();

                //Encriptamos toda la cadena
                byte[] ArrayResultado = cTransform.TransformFinalBlock(Arreglo_a_Cifrar, 0, Arreglo_a_Cifrar.Length);
                tdes.Clear();

                //Convertimos la cadena en texto64.
                texto = Convert.ToBase64String(ArrayResultado, 0, ArrayResultado.Length);

            }
            catch(Exception)
            {
                // Any failure yields an empty string instead of an exception. This includes a null
                // texto or keyToken, and a hash the Key setter rejects as a weak key.
                texto = string.Empty;
            }

            return texto;
        }

        /// <summary>
        /// Throws FormatException for input that is not valid Base64, since this overload has no
        /// catch.
        /// </summary>
        public string DesEncriptar(string _cadenaAdesencriptar)
        {
            byte[] _decryted = Convert.FromBase64String(_cadenaAdesencriptar);


            return Encoding.Unicode.GetString(_decryted);
        }

        /// <summary>
        /// Needs the same keyToken used by Encriptar. A different passphrase usually fails the
        /// PKCS7 padding check and returns an empty string, but it can also return garbled text.
        /// </summary>
        public string DesEncriptar(string textoEncriptado, string keyToken)
        {
            try
            {                
                byte[] keyArray;
                byte[] Array_a_Descifrar = Convert.FromBase64String(textoEncriptado);

                //Se utiliza la implementación MD5CryptoServiceProvider
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                                
                keyArray = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(keyToken));
                hashmd5.Clear();

                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                
                tdes.Key = keyArray;
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;

                ICryptoTransform cTransform = tdes.CreateDecryptor();
                
                byte[] resultArray = cTransform.TransformFinalBlock(Array_a_Descifrar, 0, Array_a_Descifrar.Length);
                tdes.Clear();

                textoEncriptado = Encoding.UTF8.GetString(resultArray) ;
            }
            catch (Exception)
            {
                textoEncriptado = string.Empty;
            }

            return textoEncriptado;
        }

        /// <summary>
        /// Rijndael defaults to a 128-bit block with CBC and PKCS7, so sIV must encode to 16 bytes
        /// and skey to 16, 24 or 32 bytes; for example, a 16-character ASCII key selects AES-128.
        /// Other lengths make CreateEncryptor throw.
        /// </summary>
        public Boolean EncriptarArchivo(string inputFile, string outputFile, string skey, string sIV)
		{
			Boolean _encrypted = false;
			try
			{

                using (var rmCrypto = new RijndaelManaged())
				{
                    byte[] cryptoKey = Encoding.UTF8.GetBytes(skey);
                    byte[] initVector = Encoding.UTF8.GetBytes(sIV);

					// The output is created or truncated before the input is opened, so a missing
					// input file still leaves an output file behind.
					using (FileStream fs = new FileStream(outputFile, FileMode.Create))
					{
						using (ICryptoTransform encryptor = rmCrypto.CreateEncryptor(cryptoKey, initVector))
						{

							// Disposing the CryptoStream writes the final padded block before the
							// inner FileStream closes, which the nesting order guarantees.
							using (CryptoStream cs = new CryptoStream(fs, encryptor, CryptoStreamMode.Write))
							{

								using (FileStream fileInput = new FileStream(inputFile,FileMode.Open))
								{
                                    fileInput.CopyTo(cs);
								}

							}
						}
					}
				}
				_encrypted = true;
			}
			catch (Exception ee)
			{
				_encrypted = false;
				// Exceptions are rethrown, so callers get true or an exception, never false.
				throw ee;
			}

			return _encrypted;
		}

		/// <summary>
		/// Uses built-in key and IV literals; only DesencriptarArchivo with the same pair can read
		/// the output.
		/// </summary>
		public Boolean EncriptarArchivo(string inputFile, string outputFile)
		{
			Boolean _encrypted = false;
			try
			{
                _encrypted = EncriptarArchivo(inputFile, outputFile, "<clave-16-bytes>", "<vector-16-byte>");
			}
			catch (Exception ee)
			{
				_encrypted = false;
				throw ee;
			}

			return _encrypted;
		}

        /// <summary>
        /// Padding is checked when the decrypting stream reaches the end of input. A wrong key or
        /// IV typically throws CryptographicException there, which propagates and leaves a partly
        /// written output file.
        /// </summary>
        public Boolean DesencriptarArchivo(string inputFile, string outputFile, string skey, string sIV)
		{
			Boolean _decrypted = false;
			try
			{


                using (var rmCrypto = new RijndaelManaged())
				{
                    byte[] cryptoKey = Encoding.UTF8.GetBytes(skey);
                    byte[] initVector = Encoding.UTF8.GetBytes(sIV);

					using (FileStream fsCrypt = new FileStream(inputFile, FileMode.Open))
					{
						using (FileStream fsOut = new FileStream(outputFile, FileMode.Create))
						{

							using (ICryptoTransform decryptor = rmCrypto.CreateDecryptor(cryptoKey, initVector))
							{

								using (CryptoStream cs = new CryptoStream(fsCrypt, decryptor, CryptoStreamMode.Read))
								{
                                    cs.CopyTo(fsOut);

								}
							}
						}
					}
				}
				_decrypted = true;
			}
			catch (Exception ee)
			{
				_decrypted = false;
				throw ee;
			}

			return _decrypted;
		}

        public Boolean DesencriptarArchivo(string inputFile, string outputFile)
		{
			Boolean _decrypted = false;
			try
			{
                _decrypted = DesencriptarArchivo(inputFile, outputFile, "<clave-16-bytes>", "<vector-16-byte>");
			}
			catch (Exception ee)
			{
				_decrypted = false;
				throw ee;
			}

			return _decrypted;
		}
        
        /// <summary>
        /// Pairs with EncriptarBinario: Triple DES in ECB mode with the provider's default PKCS7
        /// padding and a key from the MD5 hash of the ASCII bytes of a built-in literal.
        /// </summary>
        public Boolean DesencriptarBinario(string inputFile, string outputFile)
		{
			Boolean _decrypted = false;
			try
			{
                byte[] _byteArrayEncrypted = File.ReadAllBytes(inputFile);
               
               
                //Decrypt the data.
                MD5CryptoServiceProvider hashmd5;
                hashmd5 = new MD5CryptoServiceProvider();
                byte[] keyArray;
                keyArray = hashmd5.ComputeHash(Encoding.ASCII.GetBytes("<clave-16-bytes>"));
                hashmd5.Clear();

                TripleDESCryptoServiceProvider _triple = new TripleDESCryptoServiceProvider();
                _triple.Key = keyArray;
                _triple.Mode = CipherMode.ECB;
                //Write the decrypted data to a file.
                using (FileStream fout = new FileStream(outputFile, FileMode.Create, FileAccess.Write))
                {
                    // Data is decrypted while it is written. Close flushes the final block and
                    // checks the padding, so a key mismatch surfaces there as an exception.
                    CryptoStream cout = new CryptoStream(fout, _triple.CreateDecryptor(),CryptoStreamMode.Write) ;
                    cout.Write(_byteArrayEncrypted, 0, _byteArrayEncrypted.Length);
                    cout.Close();
                }
                _decrypted = true;
            }
            catch(Exception ee)
            {
                _decrypted = false;
                throw ee;
            }
            return _decrypted;
        }

        /// <summary>
        /// The whole input file is loaded into memory before encryption, so memory use grows with
        /// file size.
        /// </summary>
        public Boolean EncriptarBinario(string inputFile, string outputFile)
		{
			Boolean _encrypted = false;
            try
            {
                //File to Encrypt.
                byte[] _byteArrayToEncrypt = File.ReadAllBytes(inputFile);
                

              
                //Encrypt the data.
                MD5CryptoServiceProvider hashmd5;
                hashmd5 = new MD5CryptoServiceProvider();
                byte[] keyArray;
                keyArray = hashmd5.ComputeHash(Encoding.ASCII.GetBytes("<clave-16-bytes>"));
                hashmd5.Clear();

                TripleDESCryptoServiceProvider _triple = new TripleDESCryptoServiceProvider();

                _triple.Key = keyArray;

                _triple.Mode = CipherMode.ECB;
                
                CryptoStream _out = new CryptoStream(new FileStream(outputFile, FileMode.Create, FileAccess.Write), _triple.CreateEncryptor(), CryptoStreamMode.Write);


                //Write the encrypted data to a file.
                _out.Write(_byteArrayToEncrypt, 0, _byteArrayToEncrypt.Length);
                // Close writes the padded final block and also closes the FileStream created
                // inline above.
                _out.Close();
                _encrypted = true;
            }
            catch (Exception ee)
            {
                _encrypted = false;
                throw ee;
            }
            return _encrypted;
        }
    }
}
