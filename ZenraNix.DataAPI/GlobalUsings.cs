// Names Module1 and the MSVC runtime it links against use without their namespaces: the provider's PIXL and TSI6
// namespaces, and std::basic_string.
global using NativeVectorBuffer = std.NativeVectorBuffer;
global using PIXL = ZenraNix.DataAPI.XenithServices.PixlProvider.PIXL;
global using TSI6 = ZenraNix.DataAPI.XenithServices.TSI6Provider.TSI6;
