/*
 * Resource service whose theme follows the DarkMode flag of the plugin configuration, which it
 * reads when IsDarkTheme is accessed.
 */
using Plugin.App.Models.Configs;
using Plugin.Sdk.Services;
using Plugin.Sdk.Wpf.Services;
using Serilog;

namespace Plugin.App.Services;

    public class SimpleResourceService
        : ResourceService
        {
            private readonly RemoteConfigurationService<SailPlayPluginConfig> _config;
    
            public SimpleResourceService(
                RemoteConfigurationService<SailPlayPluginConfig> config)
                : base()
            {
                // The config is assigned before Load, so it is already set if loading reads
                // IsDarkTheme.
                _config = config;
                Load();
            }
    
            protected override bool IsDarkTheme => _config.Get().DarkMode;
        }
