/*
 * Lets UnityWebRequest accept a server certificate only when an X509Chain can be built from it
 * under the default chain policy.
 */
using System.Security.Cryptography.X509Certificates;
using UnityEngine.Networking;

/// <summary>
/// 资源下载的证书校验: 证书链须能验证到系统信任的根证书
/// </summary>
public class URCertificateHandler : CertificateHandler
{
	public static readonly URCertificateHandler instance = new URCertificateHandler();

	protected override bool ValidateCertificate(byte[] certificateData)
	{
		using (var cert = X509CertificateLoader.LoadCertificate(certificateData))
		using (var chain = new X509Chain())
		{
			return chain.Build(cert);
		}
	}
}
