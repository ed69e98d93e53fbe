// Stand-in for the device's installer package (the update that the about screen downloads and
// starts): there is no installer here, so it only says what it is and exits.
class Program
{
    static void Main()
    {
        System.Console.WriteLine("SeldeVelSetup stand-in: nothing to install.");
    }
}
