using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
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
        Assert.Equal(12, ((DatosAGuardar)formatter.Deserialize(saved))._coinsPlayer);

        MemoryStream other = new MemoryStream();
        new BinaryFormatter().Serialize(other, new System.Collections.ArrayList { 1 });
        other.Position = 0;
        Assert.Throws<SerializationException>(() => formatter.Deserialize(other));
    }
}
