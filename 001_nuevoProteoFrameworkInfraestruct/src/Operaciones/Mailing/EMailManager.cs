/*
 * Sends HTML e-mails over SMTP using settings held in static fields shared by the whole process.
 * The parameterised getInstance must run first to store the host, port, SSL flag, credentials and
 * addresses. Later calls to either overload return the existing instance and change nothing.
 * dispose clears the instance and the addresses so that the next parameterised call reconfigures.
 * The three enviarEmail overloads build the message the same way and differ only in subject and
 * attachments.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Collections.Generic;

namespace nuevoProteo.Framework.Infraestructura.Operaciones.Mailing
{
	[Serializable]
	public class EMailManager
	{
		/// <summary>
		/// Separator for the To and CC strings: two comma-separated addresses produce two list
		/// entries.
		/// </summary>
		private const char _SEPARADOR = ',';
		
		#region CAMPOS DE CLASE

		private static EMailManager instance = null;

		#endregion CAMPOS DE CLASE


		#region CAMPOS de INSTANCIA

		/// <summary>
		/// These are static despite the region name, so every instance shares one configuration.
		/// </summary>
		private static String _host ;
		private static int _port;
		private static Boolean _activarSSL;
		private static Boolean _utilizarCredencialesPorDefecto;
		private static NetworkCredential _credenciales;
		private static List<MailAddress> _to;
		private static List<MailAddress> _cc;
		private static MailAddress _from;

		#endregion CAMPOS de INSTANCIA

		#region Propiedades



		#endregion PROPIEDADES

		#region Constructores

		public EMailManager()
		{
			//Nada que hacer
		}

		#endregion CONSTRUCTORES

		#region Metodos

		/// <summary>
		/// Only the first call applies its arguments. instance is assigned before the addresses are
		/// parsed, so a null auxTo, or a part MailAddress rejects (for example an empty part from a
		/// trailing comma), throws while leaving the instance set and later fields unassigned.
		/// </summary>
		public static EMailManager getInstance(String auxHostSMTP, int auxPort, Boolean auxActivarSSL, Boolean auxUtilizarCredencialesPorDefecto, NetworkCredential auxCredenciales, String auxTo, String auxFrom, String auxCC)
		{
			if (instance == null)
			{
				instance = new EMailManager();
				_host = auxHostSMTP;
				_port = auxPort;
				_activarSSL = auxActivarSSL;
				_utilizarCredencialesPorDefecto = auxUtilizarCredencialesPorDefecto;
				_credenciales = auxCredenciales;
				
                String[] _tos = auxTo.Split(_SEPARADOR);
                foreach (String _direccionTo in _tos)
				{
					if(_to == null)
					{
						 _to = new List<MailAddress>();
					}
					_to.Add(new MailAddress(_direccionTo));
				}

                // CC is optional: a null or empty auxCC leaves _cc null and the message gets no
                // CC.
                if (!String.IsNullOrEmpty(auxCC))
                {
                    String[] _ccs = auxCC.Split(_SEPARADOR);
                    foreach (String _direccionCC in _ccs)
                    {
                        if (_cc == null)
                        {
                            _cc = new List<MailAddress>();
                        }

                        _cc.Add(new MailAddress(_direccionCC));
                    }
                }

				_from = new MailAddress(auxFrom);
			}
			return instance;
		}

        /// <summary>
        /// If this overload runs before the parameterised one, the instance exists with unset
        /// fields, and the parameterised overload will no longer apply its arguments.
        /// </summary>
        public static EMailManager getInstance()
        {
            if (instance == null)
            {
                instance = new EMailManager();

            }
            return instance;
        }

		/// <summary>
		/// Clears the address lists but keeps them allocated. Host, port, flags and credentials are
		/// not reset here; the next parameterised getInstance overwrites them.
		/// </summary>
		public static void dispose()
		{
			instance = null;

			if (_to != null)
			{
				_to.Clear();
			}

			if (_cc != null)
			{
				_cc.Clear();
			}
			_from = null;
			_credenciales = null;
		}

		/// <summary>
		/// Each call builds a new MailMessage from the stored addresses and a new SmtpClient from
		/// the static settings; send errors propagate to the caller.
		/// </summary>
		public void enviarEmail(String bodyText)
		{
			MailMessage _email = new MailMessage();
			SmtpClient _smtpClient;

			if (_to != null)
			{
				foreach (MailAddress _address in _to)
				{
					_email.To.Add(_address);
				}
			}

			if (_cc != null)
			{
				foreach (MailAddress _address in _cc)
				{
					_email.CC.Add(_address);
				}
			}

			_email.From = _from;
            // MMM uses the current culture's abbreviated month name, and hh is the 12-hour clock
            // with no AM/PM marker.
            _email.Subject = "Ejecutado proceso de EnvioEmail ( " + DateTime.Now.ToString("dd / MMM / yyy hh:mm:ss") + " ) ";
			_email.Body = bodyText;
			_email.IsBodyHtml = true;
			_email.Priority = MailPriority.Normal;

			_smtpClient = new SmtpClient();
			_smtpClient.Host = _host;
			_smtpClient.Port = _port;
			_smtpClient.EnableSsl = _activarSSL;
			_smtpClient.UseDefaultCredentials = _utilizarCredencialesPorDefecto;
			_smtpClient.Credentials = _credenciales;

			try
			{
                _smtpClient.Send(_email);
			}
			catch (Exception ee)
			{
				throw ee;
			}
		}

        /// <summary>
        /// Same as the first overload, except that the subject comes from the caller.
        /// </summary>
        public void enviarEmail(String bodyText ,String subjectText)
		{
			MailMessage _email = new MailMessage();
			SmtpClient _smtpClient;

			if (_to != null)
			{
				foreach (MailAddress _address in _to)
				{
					_email.To.Add(_address);
				}
			}

			if (_cc != null)
			{
				foreach (MailAddress _address in _cc)
				{
					_email.CC.Add(_address);
				}
			}

			_email.From = _from;
            _email.Subject = subjectText;
			_email.Body = bodyText;
			_email.IsBodyHtml = true;
			_email.Priority = MailPriority.Normal;

			_smtpClient = new SmtpClient();
			_smtpClient.Host = _host;
			_smtpClient.Port = _port;
			_smtpClient.EnableSsl = _activarSSL;
			_smtpClient.UseDefaultCredentials = _utilizarCredencialesPorDefecto;
			_smtpClient.Credentials = _credenciales;

			try
			{
                _smtpClient.Send(_email);
			}
			catch (Exception ee)
			{
				throw ee;
			}
		}

        /// <summary>
        /// Only paths that exist at call time are attached; missing files are skipped without
        /// notice. The finally block disposes the attachments, the message and the client whether
        /// or not Send succeeds.
        /// </summary>
        public void enviarEmail(String bodyText, List<String> ficherosAdjuntos)
		{
			MailMessage _email = new MailMessage();
			SmtpClient _smtpClient;

			if (_to != null)
			{
				foreach (MailAddress _address in _to)
				{
					_email.To.Add(_address);
				}
			}

			if (_cc != null)
			{
				foreach (MailAddress _address in _cc)
				{
					_email.CC.Add(_address);
				}
			}

            if (ficherosAdjuntos != null)
            {
                foreach (String _fichero in ficherosAdjuntos)
                {
                    if(System.IO.File.Exists(_fichero))
                    {
                        _email.Attachments.Add(new Attachment(_fichero ));
                    }
                }
            }

			_email.From = _from;
            _email.Subject = "Ejecutado proceso de EnvioEmail ( " + DateTime.Now.ToString("dd / MMM / yyy hh:mm:ss") + " ) ";
			_email.Body = bodyText;
			_email.IsBodyHtml = true;
			_email.Priority = MailPriority.Normal;

			_smtpClient = new SmtpClient();
			_smtpClient.Host = _host;
			_smtpClient.Port = _port;
			_smtpClient.EnableSsl = _activarSSL;
			_smtpClient.UseDefaultCredentials = _utilizarCredencialesPorDefecto;
			_smtpClient.Credentials = _credenciales;

			try
			{
                _smtpClient.Send(_email);
			}
			catch (Exception ee)
			{
				throw ee;
			}
			finally
			{
				_email.Attachments.Dispose();
				_email.Dispose();
				_smtpClient.Dispose();
			}
		}

		#endregion METODOS
	}
}
