// log4net reads the <log4net> section of the exe's App.config when the first logger is made.
[assembly: log4net.Config.XmlConfigurator]
