/*
 * Starts the Windows Forms program. It loads the configuration through the AppManager instance for
 * the startup folder and picks one framework agreement from those found in the directory. It then
 * stores that agreement's contest in AppManager.acuerdoMarco. The static loaders of frmPrincipal
 * run only after acuerdoMarco is set, and the main window opens last.
 */
namespace nuevoProteo.Proteo.Arquitectura
{
    using nuevoProteo.Framework.Infraestructura.Persistencia.Repositorio.nuevoProteo;
    using nuevoProteo.Proteo.Arquitectura.clases;
    using nuevoProteo.Proteo.Arquitectura.clases.negocio.Config;
    using nuevoProteo.Proteo.Arquitectura.formularios;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    internal static class Program
    {
        /// <summary>
        /// Carga la configuración, el acuerdo marco (config.refAcuerdoMarco si hay varios) y su borrador, y abre la ventana principal
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            AppManager appManager = AppManager.getInstance(Application.StartupPath);
            appManager.obtenerConfiguracion();
            List<string> acuerdosMarco = appManager.obtenerListadoAMxDirectorio();
            // The configured refAcuerdoMarco is used only when there are several agreements and it
            // is among them. Otherwise the first one listed is taken, so an empty list throws
            // here.
            string acuerdoMarco = appManager.hayVariosAMxDirectorio() && acuerdosMarco.Contains(AppManager.configuracion.refAcuerdoMarco)
                ? AppManager.configuracion.refAcuerdoMarco : acuerdosMarco[0];
            // The number and year are derived from the chosen agreement's name. .Value throws if
            // obtenerAño finds no year.
            AppManager.acuerdoMarco = new negocioConcurso(new PROT_CONCURSO { CONC_NUMERO = negocioConcurso.obtenerNumero(acuerdoMarco), CONC_FECHA = negocioConcurso.obtenerAño(acuerdoMarco).Value })
                .obtenerConcurso(null);
            frmPrincipal.cargarAcuerdoMarco();
            frmPrincipal.cargarPropuesta();
            Application.Run(new frmPrincipal());
        }
    }
}
