// Stand-in for the LED controller library's equipment kinds (Nova.LCT.GigabitSystem.DataClass, not
// available). Only M3 is named; its number lies outside the controller numbers TC stores (1, 2).
namespace Nova.LCT.GigabitSystem.DataClass
{
    public enum EquipmentTypes
    {
        M3 = 0,
    }
}
