/*
 * Encrypts and decrypts strings with TripleDES in ECB mode, keyed by the MD5 hash of a key string,
 * and passes ciphertext as Base64. The one-argument overloads use this device's unique identifier
 * as the key, so their output decrypts only with that same key. Every method reports failure by
 * returning text starting with "Wrong Input. " plus the exception message instead of throwing.
 */
using UnityEngine;  
using System.Security.Cryptography;
using System.Text;
using System;          
  
//Encryption class  
public class StringEncryption
{
    /// <summary>
    /// Read once on first use of the class and shared by both one-argument overloads.
    /// </summary>
    static string _key = SystemInfo.deviceUniqueIdentifier;

    public static string Encrypt(string strToEncrypt)
    {
        try
        {
            return Encrypt(strToEncrypt, _key);
        }
        catch (Exception e)
        {
            // Callers must check for this prefix to tell a failure from a real result.
            return "Wrong Input. " + e.Message;
        }
    }

    public static string Decrypt(string strEncrypted)
    {
        try
        {
            return Decrypt(strEncrypted, _key);
        }
        catch (Exception e)
        {
            return "Wrong Input. " + e.Message;
        }

    }  
    ///Encryption   
    public static string Encrypt(string strToEncrypt, string strKey)     
    {         	
        try         	
        {             	
            
            TripleDESCryptoServiceProvider objDESCrypto = new TripleDESCryptoServiceProvider();             
            MD5CryptoServiceProvider objHashMD5 = new MD5CryptoServiceProvider();             
            byte[] byteHash, byteBuff;             
            string strTempKey = strKey;             
           
            // MD5 yields 16 bytes, which TripleDES accepts as a two-part key; non-ASCII characters
            // in the key are replaced with '?' by the ASCII encoder before hashing.
            byteHash = objHashMD5.ComputeHash(ASCIIEncoding.ASCII.GetBytes(strTempKey));             
            objHashMD5 = null;             
            objDESCrypto.Key = byteHash;             
            objDESCrypto.Mode = CipherMode.ECB;
            
            // Plaintext is encoded as UTF-8 and Decrypt reads it back as UTF-8, so both sides must
            // keep the same encoding.
            byteBuff = Encoding.UTF8.GetBytes(strToEncrypt);            
            
            return Convert.ToBase64String(objDESCrypto.CreateEncryptor().TransformFinalBlock(byteBuff, 0, byteBuff.Length));         
        }
        catch (Exception ex)         
        {
            return "Wrong Input. " + ex.Message;	
        }     
    }     
   
    //Decryption     
    public static string Decrypt(string strEncrypted, string strKey)     
    {
        try         	
        {             	
            
            TripleDESCryptoServiceProvider objDESCrypto = new TripleDESCryptoServiceProvider();             
            MD5CryptoServiceProvider objHashMD5 = new MD5CryptoServiceProvider();             
            byte[] byteHash, byteBuff;             
            string strTempKey = strKey;             
   
            byteHash = objHashMD5.ComputeHash(ASCIIEncoding.ASCII.GetBytes(strTempKey));             
            objHashMD5 = null;             
            objDESCrypto.Key = byteHash;             
            objDESCrypto.Mode = CipherMode.ECB;
           
            // Invalid Base64, a wrong key or bad padding throws here or on the next line and ends
            // in the "Wrong Input. " return.
            byteBuff = Convert.FromBase64String(strEncrypted);             
            string strDecrypted = Encoding.UTF8.GetString(objDESCrypto.CreateDecryptor().TransformFinalBlock(byteBuff, 0, byteBuff.Length));             
            objDESCrypto = null;              
            
            return strDecrypted;         
        }
        
        catch (Exception ex)         
        {            
            return "Wrong Input. " + ex.Message;		
        }     
    } 
}  
