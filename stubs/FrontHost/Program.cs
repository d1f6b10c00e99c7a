// Стенд: запуск плагина в iikoFront (Resto.Front.Api V8); хост-программа не воссоздаётся, только её шаг загрузки.
using System;
using System.IO;
using System.Text;
using Resto.Front.Api;

Console.OutputEncoding = new UTF8Encoding(false);
var configFolder = Path.Combine(Path.GetTempPath(), "YPaySailPlayPlugin.FrontHost");
Directory.CreateDirectory(configFolder);

// Терминал проверяет лицензию модуля из [PluginLicenseModuleId] до создания плагина; стенд лицензий отказывает.
var host = new FrontHost(configFolder);
Console.WriteLine(host.LoadPlugin(typeof(Plugin.EntryPoint)));
