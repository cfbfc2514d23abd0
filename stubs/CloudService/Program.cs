// Stand-in for the cloud server the handheld app talks to (ITsCloudService over SOAP, the error-report web
// service, update packages) with admin endpoints for tests and a person. Not the real service.
// dotnet run --project stubs/CloudService -- [--urls http://localhost:5080] [--seed seed.json] [--update-version N]
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Text.Json.Nodes;
using CloudService;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using SoapCore;

WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
    builder.WebHost.UseUrls("http://localhost:5080");
builder.Logging.SetMinimumLevel(LogLevel.Warning).AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);

string seedPath = builder.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json");
string updateVersion = builder.Configuration["update-version"];
CloudStore store = new CloudStore(seedPath, updateVersion == null ? null : int.Parse(updateVersion));
Console.WriteLine("Cloud service stand-in: seed " + Path.GetFullPath(seedPath) + (store.Update != null ? ", update " + store.UpdatePath + " (versionCode " + store.Update.VersionCode + ")" : ", no update"));

builder.Services.AddSingleton(store);
builder.Services.AddHttpContextAccessor();
builder.Services.AddSoapCore();
builder.Services.AddSingleton<TsCloudService>();
builder.Services.AddSingleton<WebService>();

WebApplication app = builder.Build();

app.Use(async (context, next) =>
{
    await next();
    string action = context.Request.Headers["SOAPAction"];
    Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + context.Request.Method + " " + context.Request.Path
        + (string.IsNullOrEmpty(action) ? "" : " " + action.Trim('"')) + " -> " + context.Response.StatusCode);
});

// SoapCore fails on a nil array argument (<rowversion i:nil="true"/>). To DataContractSerializer a nil element
// means the same as a missing one, so they are dropped from the request before SoapCore reads it.
Regex nilElement = new Regex("<[^<>]*\\s[A-Za-z_][\\w.-]*:nil=\"true\"[^<>]*/>");
app.Use(async (context, next) =>
{
    if (HttpMethods.IsPost(context.Request.Method) && context.Request.Path.StartsWithSegments("/TsCloudService.svc"))
    {
        string body = await new StreamReader(context.Request.Body).ReadToEndAsync();
        byte[] bytes = Encoding.UTF8.GetBytes(nilElement.Replace(body, ""));
        context.Request.Body = new MemoryStream(bytes);
        context.Request.ContentLength = bytes.Length;
    }
    await next();
});

((IApplicationBuilder)app).UseSoapEndpoint<TsCloudService>(options =>
{
    options.Path = "/TsCloudService.svc";
    options.EncoderOptions = new[] { new SoapEncoderOptions() };
    options.SoapSerializer = SoapSerializer.DataContractSerializer;
});
((IApplicationBuilder)app).UseSoapEndpoint<WebService>(options =>
{
    options.Path = "/tjenester2/WebService.asmx";
    options.EncoderOptions = new[] { new SoapEncoderOptions() };
    options.SoapSerializer = SoapSerializer.DataContractSerializer;
});

app.MapGet("/", () => Results.Json(store.Snapshot(), CloudStore.Json));

app.MapGet("/updates/{file}", (string file) =>
    store.Update != null && file == store.Update.File ? Results.File(store.UpdatePath, "application/vnd.android.package-archive") : Results.NotFound());

app.MapPost("/admin/product", (JsonObject change) => Admin(() => store.ChangeProduct(change)));
app.MapPost("/admin/barcode", (JsonObject change) => Admin(() => store.ChangeBarcode(change)));
app.MapPost("/admin/inventory", (JsonObject change) => Admin(() => store.ChangeInventory(change)));
app.MapPost("/admin/campaign", (JsonObject change) => Admin(() => store.ChangeCampaign(change)));
app.MapPost("/admin/device", (JsonObject change) => Admin(() => store.ChangeDevice(change)));
app.MapPost("/admin/store", (JsonObject change) => Admin(() => store.ChangeStoreName(change)));

app.Run();

// The changed row as JSON, or 400 with the reason.
static IResult Admin(Func<object> change)
{
    try
    {
        return Results.Json(change(), CloudStore.Json);
    }
    catch (Exception e)
    {
        return Results.BadRequest(e.Message);
    }
}
