/*
 * Creates RSA key pairs, signs an ASCII string with SHA-1 and PKCS#1 padding to a Base64
 * signature, and checks such a signature against a public key. A signature made by GetReg with a
 * private key verifies in TryReg only with the matching public key and the same text. The class
 * also reads the processor ID and a disk model through WMI.
 */
namespace PELRADOR.Common.CAD
{
    using System;
    using System.Management;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// 数字签名注册
    /// 签名原理：用私钥对消息摘要进行加密，以确认被签名消息的真实性。
    /// 验证原理：用公钥解密数字签名，并将结果与消息摘要做比较，若吻合则说明消息的真实性。
    /// </summary>
    public class Reg
    {
        /// <summary>
        /// 生成秘钥对
        /// </summary>
        /// <param name="pubkey">公钥</param>
        /// <param name="prikey">私钥</param>
        public void GetKeys(out string pubkey, out string prikey)
        {
            // Each call makes a new key pair. ToXmlString(false) gives only the public parameters,
            // while ToXmlString(true) includes the private ones.
            using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider())
            {
                pubkey = RSA.ToXmlString(false);
                prikey = RSA.ToXmlString(true);
            }
        }

        /// <summary>
        /// 签名方法
        /// </summary>
        /// <param name="prikey"></param>
        /// <param name="txtIn"></param>
        /// <returns></returns>
        public string GetReg(string prikey, string txtIn)
        {
            using (RSACryptoServiceProvider r = new RSACryptoServiceProvider())
            {
                // prikey must be XML that includes private parameters, such as the second output
                // of GetKeys.
                r.FromXmlString(prikey); //导入私钥
                RSAPKCS1SignatureFormatter RSAFormatter = new RSAPKCS1SignatureFormatter(r);
                RSAFormatter.SetHashAlgorithm("SHA1");
                // ASCII encoding turns characters outside ASCII into '?', so texts differing only
                // in such characters produce the same hash and signature.
                byte[] bs = Encoding.ASCII.GetBytes(txtIn);
                SHA1Managed s = new SHA1Managed();
                byte[] buf = s.ComputeHash(bs);
                // The formatter signs the precomputed SHA-1 hash; the hash name was set to match
                // it.
                byte[] sig = RSAFormatter.CreateSignature(buf);
                return Convert.ToBase64String(sig);
            }
        }

        /// <summary>
        /// 合法性验证
        /// </summary>
        /// <param name="pubkey"></param>
        /// <param name="txtIn"></param>
        /// <param name="txtKey"></param>
        /// <returns></returns>
        public bool TryReg(string pubkey, string txtIn, string txtKey)
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(pubkey);//导入公钥
                RSAPKCS1SignatureDeformatter f = new RSAPKCS1SignatureDeformatter(rsa);
                f.SetHashAlgorithm("SHA1");
                // Convert.FromBase64String throws FormatException for text that is not Base64, and
                // that is not caught here.
                byte[] sn = Convert.FromBase64String(txtKey);
                SHA1Managed s = new SHA1Managed();
                byte[] buf = s.ComputeHash(Encoding.ASCII.GetBytes(txtIn));

                // Recomputes the SHA-1 hash of txtIn and checks it against the signature with the
                // public key.
                if (f.VerifySignature(buf, sn))
                    return true;
                return false;
            }
        }

        /// <summary>
        /// 获取CPUid
        /// </summary>
        /// <returns></returns>
        public string GetCpuInfo()
        {
            string CpuId = "";
            // Returns the ProcessorId of the last processor enumerated, or an empty string when
            // there is none.
            ManagementClass mcProcessor = new ManagementClass("Win32_Processor");
            ManagementObjectCollection Num = mcProcessor.GetInstances();
            foreach (ManagementObject j in Num)
            {
                CpuId = j.Properties["ProcessorId"].Value.ToString();
            }
            return CpuId.ToString();
        }

        /// <summary>
        /// 获取硬盘id
        /// </summary>
        /// <returns></returns>
        public string GetHDid()
        {
            string HardDiskId = "";
            // Reads the Model property, not a serial number, and keeps the value of the last drive
            // enumerated.
            ManagementClass cimobject = new ManagementClass("Win32_DiskDrive");
            ManagementObjectCollection moc = cimobject.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                HardDiskId = (string)mo.Properties["Model"].Value;
            }
            return HardDiskId.ToString();
        }
    }
}
