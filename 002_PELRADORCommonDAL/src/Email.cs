/*
 * Sends one HTML-formatted mail to a list of recipients through an SMTP server over SSL and
 * returns whether the send succeeded. The plain-text body is turned into simple HTML before
 * sending.
 */
using System;
using System.Text;
using System.Net;//Gmail服务器支持SSL加密是 用此命名空间
using System.Net.Mail;//Gmail服务器支持SSL加密是 用此命名空间
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections.Generic;

namespace PELRADOR.Common.DAL {
    public class Email {
        public bool SendEmail(List<string> lstTo, string strSubject, string strBody) {

            //建立发信人的E-mail地址
            MailAddress fromAddr = new MailAddress("noreply@mail.example", "管理员", System.Text.Encoding.UTF8);

            //建立一个MailMessage对象 
            MailMessage mMailMessage = new MailMessage();
            mMailMessage.Subject = strSubject;
            mMailMessage.From = fromAddr;

            // These adds run before the try below, so a malformed address throws to the caller
            // instead of giving false.
            for (int i = 0; i < lstTo.Count; i++) {
                mMailMessage.To.Add(lstTo[i]);
            }

            #region 组织邮件主体
            string strTemp = strBody;
            // "\r\n" is replaced before "\n" so that a Windows line break becomes one <br/> and
            // not two.
            strTemp = strTemp.Replace("\r\n", "<br/>"); ;
            strTemp = strTemp.Replace("\n", "<br/>");
            // Each space becomes the literal "&nbsp", which keeps runs of spaces visible in HTML.
            strTemp = strTemp.Replace(" ", "&nbsp"); 

            mMailMessage.Body = strTemp;
            mMailMessage.BodyEncoding = System.Text.Encoding.UTF8;
            mMailMessage.IsBodyHtml = true;//邮件内容使用HTML格式
            //邮件发送的优先级，分为 Low Normal High 三种级别，
            mMailMessage.Priority = MailPriority.Normal;
            // Asks the server for a notice when delivery succeeds.
            mMailMessage.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess;
            #endregion
            #region 发送邮件
            //创建smtpClient客户端 用于发送的邮件
            SmtpClient client = new SmtpClient();
            //设置smtp主机
            client.Host = "smtp.gmail.com";
            //设置发送端口
            client.Port = 587;
            //服务器支持SSL加密时设置为true
            client.EnableSsl = true;
            //standard password-based authentication
            client.UseDefaultCredentials = false;
            //邮件发信人的凭据 (信箱与密码)
            client.Credentials = new NetworkCredential("YOUR_SMTP_USER", "YOUR_SMTP_PASSWORD");
            //设置邮件发送方式 发送方式由SMTP服务器指定
            client.DeliveryMethod = SmtpDeliveryMethod.Network;
            #endregion
            // Any failure while sending gives false, and the exception itself is discarded.
            try {
                //发送邮件
                client.Send(mMailMessage);
                return true;
            } catch {
                return false;
            }
        }
    }
}
