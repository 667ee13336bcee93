/*
 * Stores an email attachment as a table row with a file path, the file's bytes and a re-read flag;
 * every instance gets a new Guid key.
 */
using System;
using System.Data;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

using PostSharp.Aspects;
using PostSharp.Aspects.Dependencies;
using PostSharp.Extensibility;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable, Table]
	public class EmailAttachment : IXLAVO.ORM.DBObject
	{
		/// <summary>
		/// Chains to the parameterless constructor first so the ID is generated before path and
		/// bytes are set.
		/// </summary>
		public EmailAttachment(string path, byte[] data) : this()
		{
			AttachmentPath = path;
			AttachmentBytes = data;
		}

		public EmailAttachment()
		{
			ID = Guid.NewGuid();
		}

		[PrimaryKey]
		private Guid ID { get; set; }

		[Column, FilePath]
		public string AttachmentPath { get; set; }

		/// <summary>
		/// The length is int.MaxValue, so the column size does not cap the attachment bytes.
		/// </summary>
		[Column(FieldType = DbType.Binary, FieldLength = 2147483647)]
		public byte[] AttachmentBytes { get; set; }

		[Column, IRDisplayName("Re-read Attachment From Disk When Sending"), IRDescription("Select to regenerate the attachment every time an email is sent.  Deselect to only generate attachment upon task being created.")]
		public bool RegenerateEveryTime { get; set; }
	}
}
