// Stand-in route of a point-of-sale shift's user: api/Shifts/{UserId}/{ShiftId}/{ShiftUserId} answers the shift user that the
// shift's record holds in its shiftUsers list.
using System.Text.Json.Nodes;

namespace EldeLin.Api;

public static class ShiftEndpoints
{
    public static void MapShifts(this WebApplication app)
    {
        app.MapGet("api/Shifts/{userId:int}/{shiftId:int}/{shiftUserId:int}", (int shiftId, int shiftUserId, JsonStore data) =>
        {
            JsonObject? shift = data.Find("Shifts", shiftId.ToString());
            var users = shift is not null && JsonStore.FieldName(shift, "ShiftUsers") is string field ? shift[field] as JsonArray : null;
            JsonObject? user = users?.OfType<JsonObject>().FirstOrDefault(u => JsonStore.IdName(u) is string id && JsonStore.IdText(u[id]) == shiftUserId.ToString());
            return user is null ? Results.NotFound($"Shift {shiftId} has no user shift {shiftUserId}.") : StoreEndpoint.Json(user.DeepClone());
        });
    }
}
