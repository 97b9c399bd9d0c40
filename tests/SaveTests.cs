/*
 * Checks that save data is read through DatosAGuardarBinder, which admits DatosAGuardar and makes
 * any other type throw. It also checks that a refused save file on disk does not stop the next
 * save from surviving a restart.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void BinderLetsTheSaveFileInAndRefusesAnyOtherType()
    {
        Boot.Fresh();
        BinaryFormatter formatter = new BinaryFormatter();
        MemoryStream saved = new MemoryStream();
        formatter.Serialize(saved, new DatosAGuardar { _coinsPlayer = 12 });
        saved.Position = 0;
        formatter.Binder = new DatosAGuardarBinder();
        // The 12 coins round-trip through the binder.
        Assert.Equal(12, ((DatosAGuardar)formatter.Deserialize(saved))._coinsPlayer);

        MemoryStream other = new MemoryStream();
        new BinaryFormatter().Serialize(other, new System.Collections.ArrayList { 1 });
        other.Position = 0;
        // An ArrayList payload is refused with SerializationException.
        Assert.Throws<SerializationException>(() => formatter.Deserialize(other));

        // A save file that is refused at the start is let go of, so the next save takes its place.
        File.WriteAllBytes(Path.Combine(Boot.folder, "fichero.dat"), other.ToArray());
        // Restart reads fichero.dat at start-up, and the refusal is logged as exactly one error.
        Boot.Restart();
        Assert.Single(EngineHost.errors);
        ManagerPlayer.managerPlayer.coinsPlayer = 5;
        // Guardar overwrites the refused file, so the 5 coins survive the following restart.
        ManagerApp.managerApp.Guardar();
        Boot.Restart();
        Assert.Equal(5, ManagerPlayer.managerPlayer.coinsPlayer);
    }
}
