/*
 * Ties the add-in to a PostgreSQL files table keyed by file_name. OpenFile reads all names, lets
 * the user pick one in FileOpenDialog and deserializes that row's bytes, which must hold a plain
 * serialized string. SaveFile inserts a name with its bytes or overwrites the existing row. Each
 * call opens and disposes its own connection, so the only state kept is the connection string.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Npgsql;

namespace WordRedirectorLib
{
    // Reads and stores documents in the files table of the database named by the setting WordRedirector.
    public class RedirectorHelper
    {
        /// <summary>
        /// Read when the helper is constructed: with no WordRedirector entry, ConnectionStrings
        /// gives null and this line throws NullReferenceException.
        /// </summary>
        private readonly string _connectionString = ConfigurationManager.ConnectionStrings["WordRedirector"].ConnectionString;

        public DbFile OpenFile()
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(_connectionString))
            {
                connection.Open();

                List<string> fileNames = new List<string>();
                using (NpgsqlCommand command = new NpgsqlCommand("select file_name from files order by file_name", connection))
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        fileNames.Add(reader.GetString(0));
                    }
                }

                FileOpenDialog dlg = new FileOpenDialog(fileNames);
                // The dialog is shown while the connection stays open; OK with nothing selected
                // counts as a cancel, and both cases return null.
                if (dlg.ShowDialog() != DialogResult.OK || dlg.FileName == null)
                {
                    return null;
                }

                using (NpgsqlCommand command = new NpgsqlCommand("select file_content from files where file_name = @name", connection))
                {
                    command.Parameters.AddWithValue("name", dlg.FileName);
                    byte[] content = (byte[])command.ExecuteScalar();

                    //Deserialize what the save side serialized: the RTF text, and no other type
                    return new DbFile { FileName = dlg.FileName, FileContent = new BinaryFormatter { Binder = new TextOnlyBinder() }.Deserialize(new MemoryStream(content)) };
                }
            }
        }

        public void SaveFile(string fileName, byte[] content)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(_connectionString))
            using (NpgsqlCommand command = new NpgsqlCommand("insert into files (file_name, file_content) values (@name, @content) " +
                "on conflict (file_name) do update set file_content = excluded.file_content", connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("name", fileName);
                command.Parameters.AddWithValue("content", content);
                // ON CONFLICT makes a second save under the same name replace the content rather
                // than add a row, and PostgreSQL requires a unique constraint or index on
                // file_name for it.
                command.ExecuteNonQuery();
            }
        }

        // A string needs no binding; any other type in the stored bytes is refused.
        private class TextOnlyBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Any type the stream names is refused here, so Deserialize throws before building
                // it and OpenFile passes the exception to its caller.
                throw new SerializationException("The stored document is not text: " + typeName);
            }
        }
    }
}
