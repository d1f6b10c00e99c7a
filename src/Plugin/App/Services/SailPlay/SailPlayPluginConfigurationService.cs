/*
 * Loads the plugin's remote configuration, fills gaps from built-in defaults, upgrades the loyalty
 * server address to HTTPS and moves flat YaPayConfig settings into a CashRegister block. Reading
 * from storage and saving are inherited from the base class. GetDefaultConfig supplies fallback
 * values for both a missing file and a missing account. Each configuration update delivered
 * through the terminal subscription sends the store department id to the terminal as an attribute.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Clients.SailPlay.Models;
using FluentValidation.Results;
using LazyCache;
using Newtonsoft.Json;
using Plugin.App.Models;
using Plugin.App.Models.Configs;
using Plugin.Sdk.Models;
using Plugin.Sdk.Services;
using Serilog;
using TerminalService.Sdk.Interfaces;
using YandexPay.Sdk.Enums;
using YandexPay.Sdk.Models;

namespace Plugin.App.Services.SailPlay
{
    public sealed class SailPlayPluginConfigurationService
        : RemoteConfigurationService<SailPlayPluginConfig>
    {
        private readonly ITerminalService _terminalService;

        public SailPlayPluginConfigurationService(
            ITerminalService terminalService,
            GeneralTerminalInfo terminalInfo,
            IAppCache appCache,
            ILogger logger)
            : base(terminalService,
                terminalInfo,
                appCache,
                logger)
        {
            _terminalService = terminalService;
            // The subscription is registered in the constructor, so attribute syncing starts as
            // soon as the service is created.
            terminalService.SubscribeUpdateConfiguration<SailPlayPluginConfig>(SendDepartmentId);
        }

        /// <summary>
        /// Blocks on the asynchronous attribute update with Wait. Any failure is logged instead of
        /// rethrown, so the update callback never throws.
        /// </summary>
        private void SendDepartmentId(SailPlayPluginConfig config)
        {
            try
            {
                var attributes = new List<KeyValuePair<string, string>> {
                    new KeyValuePair<string, string>("SailPlay.StoreDepartment.Id", config?.FirstSailPlayAccount?.StoreDepartmentId ?? " "),
                };
                _terminalService.UpdateAttributesAsync(attributes).Wait();
            }
            catch (Exception e)
            {
                Logger?.Error($"Не удалось отправить атрибут SailPlay.StoreDepartment.Id. Ошибка: {e.Message}");
            }
        }
        protected override string ConfigFileName => "sailplay_plugin_config.json";
        public override SailPlayPluginConfig Load()
        {
            var config = base.Load();
            if (config is null)
            {
                config = GetDefaultConfig();
            }
            // A loaded config with no account gets the default account, so the code below only
            // needs to null-check Server.
            config.FirstSailPlayAccount ??= GetDefaultConfig()?.FirstSailPlayAccount;

            if (config.FirstSailPlayAccount?.Server is not null && config.FirstSailPlayAccount.Server.TrimStart().StartsWith("http://"))
            {
                config.FirstSailPlayAccount.Server = config.FirstSailPlayAccount.Server.Replace("http://", "https://");
            }
            
            if (!string.IsNullOrEmpty(config.YaPayConfig?.AuthorizationToken))
            {
                // This also runs when CashRegister is null. After the copy the two tokens match,
                // so a later Load of the saved config skips this block.
                if (config.YaPayConfig.CashRegister?.AuthorizationToken != config.YaPayConfig.AuthorizationToken)
                {
                    Logger.Information("YaPayConfig будет обновлён");
                    config.YaPayConfig.ApiVersion = YPayApiVersion.V1;
                    config.YaPayConfig.CashRegister = new CashRegisterConfiguration
                    {
                        Server = config.YaPayConfig.Server,
                        AuthorizationToken = config.YaPayConfig.AuthorizationToken,
                        SoftwareAuthorization = config.YaPayConfig.SoftwareAuthorization,
                        BranchId = config.YaPayConfig.BranchId,
                        OrderPrefix = config.YaPayConfig.OrderPrefix
                    };

                    // Load returns the migrated config at once and does not wait for the save. The
                    // save happens about two seconds later on a background task, and any exception
                    // it throws is not observed here.
                    Task.Run(async () =>
                    {
                        await Task.Delay(TimeSpan.FromSeconds(2));
                        Save(config);
                    });
                }
            }
            
            return config;
        }

        protected override SailPlayPluginConfig GetDefaultConfig()
        {
            return new SailPlayPluginConfig
            {
                FirstSailPlayAccount = new SailPlayConfig
                {
                    Server = "https://sailplay.ru",
                    PinCode = "",
                    StoreDepartmentId = "",
                    StoreDepartmentKey = ""
                },
                IsBonusesUse = true,
                PrintAdditionalInformation = true,
                AutoShowLoyalty = true,
                AutoRegistrationEnabled = false,
                RegistrationEnabled = false,
                DarkMode = true,
                RangeCountCharCardNumber = "10",
                OrderHandlingRule = new OrderHandlingRule()
            };
        }
    }
}
