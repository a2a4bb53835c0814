// Stand-in for the AppMetrica plug-in: only the members src calls; events are logged.
using System;
using UnityEngine;

public class YandexAppMetricaConfig { }

public class AppMetrica
{
    public static readonly AppMetrica Instance = new();
    public Action<YandexAppMetricaConfig> OnActivation;

    public void ActivateWithAPIKey(string apiKey) =>
        PlayerLoop.After(0, () => OnActivation?.Invoke(new YandexAppMetricaConfig()));

    public void ReportEvent(string message) => Console.WriteLine("[AppMetrica] event " + message);
}
