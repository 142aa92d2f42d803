using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Threading;

namespace RALVIDOR.Infrastructure
{
    /// <summary>
    /// Starts and detects the IIS Express instance that uses the configured applicationhost config
    /// file.
    /// </summary>
    public static class IISExpressHelper
    {
        private static string configPath = null;
        private static object LOCK = new object();

        /// <summary>
        /// UsingIISExpress becomes true only when the ApplicationHostConfigPath app setting is
        /// present and non-empty.
        /// </summary>
        static IISExpressHelper()
        {
            configPath = ConfigurationManager.AppSettings["ApplicationHostConfigPath"];

            if (!(string.IsNullOrEmpty(configPath)))
            {
                UsingIISExpress = true;
            }
        }

        public static bool UsingIISExpress { get; private set; }

        /// <summary>
        /// True when any live iisexpress process has the config path in its command line. Both
        /// sides are lowercased, so case is ignored.
        /// </summary>
        public static bool IsRunning()
        {
            bool result = false;

            //Encontrar todos os processos que possuem o Nome de IISExpress
            Process[] iisExprProcesses = Process.GetProcessesByName("iisexpress");

            if (iisExprProcesses != null)
            {
                //Percorrer todos estes processos
                foreach (Process proc in iisExprProcesses)
                {
                    //Se o processo não tiver terminado
                    if (!proc.HasExited)
                    {
                        //Create Wmi Searcher
                        using (var searcher = new ManagementObjectSearcher(string.Format("SELECT CommandLine FROM Win32_Process WHERE ProcessId = {0}", proc.Id)))
                        {
                            //Para cada resultado da pesquisa
                            foreach (ManagementObject process in searcher.Get())
                            {
                                // WMI is queried because Process does not expose another process's
                                // command line.
                                var commandLine = (string)process["CommandLine"];

                                //Verificar se a linha de comando dos processos contém o configPath
                                if (commandLine != null && commandLine.ToLower().Contains(configPath.ToLower())) result = true;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The lock stops two callers from both seeing no instance and each starting a server. The
        /// caller blocks for up to about 32 seconds: one initial second plus 31 one-second polls.
        /// </summary>
        public static void Launch()
        {
            lock (LOCK)
            {
                if (!IsRunning())
                {
                    //Determinar o caminho para a aplicação IISExpress
                    string iisExpressPath = Environment.ExpandEnvironmentVariables(@"%SYSTEMDRIVE%\Program Files");

                    // The resulting path is %SYSTEMDRIVE%\Program Files\IIS
                    // Express\iisexpress.exe.
                    iisExpressPath = Path.Combine(iisExpressPath, @"IIS Express");
                    iisExpressPath = Path.Combine(iisExpressPath, "iisexpress.exe");

                    //Determinar o caminho para o applicationhost.config
                    string arguments = @"/config:" + "\"" + configPath + "\"";

                    //Inicializar o processo
                    Process.Start(new ProcessStartInfo()
                    {
                        FileName = iisExpressPath,
                        Arguments = arguments,
                        CreateNoWindow = false,
                        RedirectStandardOutput = false,
                        UseShellExecute = false
                    });

                    //Aguardar 1 segundo para que o processo do IISExpress seja totalmente iniciado
                    Thread.Sleep(1000);

                    //Aguardar cerca de 30 segundos pelo Launch
                    int waitTime = 0;

                    // Polls once a second. The exception is thrown after the 31st failed check,
                    // when waitTime reaches 31.
                    while (!IsRunning())
                    {
                        Thread.Sleep(1000);
                        waitTime++;

                        if (waitTime > 30)
                        {
                            throw new Exception("Unable to start IIS Express instance");
                        }
                    }
                }
            }
        }
    }
}
