// The REST API's categories and access checks (ApiCategories) are the registry kept in core as
// App.Mqtt.PermissionRegistry (025_App/src/App/Mqtt/PermissionRegistry.cs).
global using ApiCategories = App.Mqtt.PermissionRegistry;
