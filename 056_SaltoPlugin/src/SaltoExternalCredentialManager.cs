/*
 * Connects Integriti credential requests to a running Salto instance by reading, creating and
 * keying Salto database users through the instance's connection. The methods take the Salto
 * instance from the device's parent device and use its entity map, which links an Integriti user
 * ID to a SaltoUserID, to find the Salto employee number. Mobile credentials come from a lookup
 * that returns a user record or null; a missing user is inserted first and then given a mobile
 * key. Encoder credentials ask Salto to write a key on an external encoder and build an Integriti
 * card from the ROM code Salto returns.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.ORM;
using Sentinels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace SaltoPlugin
{
	public static class SaltoExternalCredentialManager
	{
		/// <summary>
		/// Returns an empty list when the interface is offline, the user has no mapped Salto
		/// entity, or the entity has no mobile ID. Otherwise the list holds at most one mobile
		/// credential, carrying the ExtUserID of the Salto record found under that mobile ID.
		/// </summary>
		public static IEnumerable<ExternalCredentialData> GetCurrentCredentials(DeviceInfo deviceInfo, User user, string existingThirdPartyUserID)
		{
			var creds = new List<ExternalCredentialData>();
			SaltoPersistedConnection.SaltoInstance saltoInstance = SaltoPersistedConnection.GetSaltoInstance(deviceInfo.ParentDevice);

			// check the interface is in normal operating mode - return nothing if not
			if (saltoInstance?.Connection == null || !saltoInstance.Connection.Running)
			{
				saltoInstance?.LoggingOracle.WriteToLog(LogLevel.Warning, "Salto interface is not online for device " + deviceInfo + ", no credentials returned");
				return creds;
			}
			if (!saltoInstance.EntityManager.GetSaltoEntityMap(typeof(User)).TryGetValue(user.ID, out SaltoEntity saltoEntity))
				return creds;
			SaltoUserID saltoUserID = saltoEntity.EntityID as SaltoUserID;
			if (string.IsNullOrWhiteSpace(saltoUserID?.MobileCredID))
				return creds;

			// A null result means Salto has no user with that employee number, so no credential is
			// reported.
			var response = GetUserSaltoFromEmployeeNumber(saltoInstance, saltoUserID.MobileCredID);
			if (response == null) return creds;
			var mobileCredentialData = new MobileCredentialData();
			mobileCredentialData.ThirdPartyCredentialId = response.ExtUserID;
			creds.Add(mobileCredentialData);
			return creds;
		}

		/// <summary>
		/// Finds or creates the Salto mobile user, makes sure it holds at least one mobile key, and
		/// returns the credential along with the serialised Salto entity ID that Integriti keeps
		/// for the user.
		/// </summary>
		public static GenerateCredentialResult GenerateMobileCredential(DeviceInfo deviceInfo, GenerateMobileCredentialParams mobileParams, User user, string existingThirdPartyUserID)
		{
			SaltoPersistedConnection.SaltoInstance saltoInstance = SaltoPersistedConnection.GetSaltoInstance(deviceInfo.ParentDevice);

			// if no parameters were passed through by Integriti then throw an exception. Integriti should never do this, but just in case
			if (string.IsNullOrWhiteSpace(mobileParams.CustomFieldName))
				throw new Exception("Params invalid for user on DDS device: " + deviceInfo + SaltoPluginResources.SaltoGenerateMobileCredentialParamsError);

			SaltoUserID entityID;
			// if an existing mobile user in salto corresponds to this integriti user then it would have been returned from GetCurrentCredentials()
			if (saltoInstance.EntityManager.GetSaltoEntityMap(typeof(User)).TryGetValue(user.ID, out SaltoEntity saltoEntity))
			{
				entityID = saltoEntity.EntityID as SaltoUserID;
			}
			else
			{
				// otherwise there is no Salto user for it yet
				entityID = new SaltoUserID();
			}

			// get the db mobile user from Salto's DB
			SaltoDBUser dbUser = null;
			// With no mapped entity, or an entity without a mobile ID, no lookup is made and
			// dbUser stays null, so the user gets created below.
			if (!string.IsNullOrWhiteSpace(entityID?.MobileCredID))
			{
				dbUser = GetUserSaltoFromEmployeeNumber(saltoInstance, entityID.MobileCredID);
			}

			// and if it doesn't exist in the Salto DB then ask it to create it, as a mobile app user
			bool newlyCreated = false;
			if (dbUser == null)
			{
				dbUser = Create(saltoInstance, user, mobileParams);
				newlyCreated = true;
			}

			// and if it holds no mobile key yet ask it to create and assign a new one
			if (dbUser.MobileKeyCount == 0)
			{
				// The key is requested only after creation or lookup, so it always targets an
				// ExtUserID that exists in Salto.
				AssignNewKey(saltoInstance, dbUser.ExtUserID, user);
			}

			// create the actual credential
			var cred = new MobileCredentialData();
			cred.CanSendCredential = true;
			cred.ThirdPartyCredentialId = dbUser.ExtUserID;
			cred.DisplayName = user.Email().Replace("@", "");

			if (newlyCreated)
			{
				if (!saltoInstance.EntityManager.GetSaltoEntityMap(typeof(User)).TryGetValue(user.ID, out saltoEntity))
					throw new Exception("Incorrect user record no id for user: " + user + "Could not generate and issue a new email credential");
			}

			return new GenerateCredentialResult() { CreatedThirdPartyUserId = saltoEntity.EntityID.GetSerialisedID(), GeneratedCredential = cred };
		}

		/// <summary>
		/// A credential counts as valid only while its third-party ID matches a Salto user that
		/// holds a nonzero number of mobile keys.
		/// </summary>
		public static bool VerifyCredential(DeviceInfo deviceInfo, ExternalCredentialData externalCredential)
		{
			var response = GetUserSaltoFromEmployeeNumber(SaltoPersistedConnection.GetSaltoInstance(deviceInfo), externalCredential.ThirdPartyCredentialId);

			// the credential is valid when the user exists in Salto and holds a mobile key
			if (response == null)
				return false;
			return response.MobileKeyCount != 0;
		}

		/// <summary>
		/// Searches Salto's user table by the employee-number field and returns the first match, or
		/// null when nothing matches. A failed read throws instead of returning null, so callers
		/// can tell "no user" apart from a broken connection.
		/// </summary>
		private static SaltoDBUser GetUserSaltoFromEmployeeNumber(SaltoPersistedConnection.SaltoInstance saltoInstance, string employeeNumber)
		{
			var columnsToReadDictionary = new List<(string tableField, string dynamicSqlFilter)>()
			{
				(SaltoConstants.SaltoFieldTable_UserTable.USR_ACCESS_START_DATE, SaltoConstants.SALTOSQL_VariableField), // If you need to retreive extra details about the users from Salto DB, Add them in the same format it as these three
				(SaltoConstants.SaltoFieldTable_UserTable.USR_ACCESS_END_DATE, SaltoConstants.SALTOSQL_VariableField),
				(SaltoConstants.SaltoFieldTable_UserTable.USR_CTS_CODES_LIST, SaltoConstants.SALTOSQL_VariableField),
			};

			var saltoReadUserRequestResponse = saltoInstance.Connection.SendSaltoReadRequest<SaltoUserReadResponse>(columnsToReadDictionary, nameof(SaltoDBUser), SaltoConstants.SALTOSQL_EmployeeNumberField, employeeNumber, 1);
			if (saltoReadUserRequestResponse.HasException) // if reading is not possible then there may be a problem with the connection
			{
				throw new Exception(SaltoPluginResources.SaltoFailedToSyncCredential);
			}

			return saltoReadUserRequestResponse.Params.SaltoDBUserList.FirstOrDefault(); // return the first result
		}

		/// <summary>
		/// Inserts a new Salto user built from the Integriti user and the phone number in the
		/// custom field named by the parameters, then records the link in the entity manager.
		/// </summary>
		private static SaltoDBUser Create(SaltoPersistedConnection.SaltoInstance saltoInstance, User user, GenerateMobileCredentialParams mobileParams)
		{
			string phoneNumber = user.CustomFieldAccessor.GetValue(mobileParams.CustomFieldName) as string;
			if (string.IsNullOrWhiteSpace(phoneNumber))
				throw new Exception("Params invalid for user : " + user + ". There is no value in the custom field for the mobile credential");
			// Only numbers in international form beginning with "+" are accepted, such as
			// "+61400000000"; anything else is rejected before Salto is contacted.
			if (!phoneNumber.StartsWith("+"))
				throw new Exception("Params invalid for user : " + user + ". The value in the custom field for the mobile credential is not in the expected format");

			var dbUser = new SaltoDBUser();
			// The external ID is the user ID prefixed with "INT", so user 42 becomes "INT42"; the
			// same value is used later for key assignment and the entity mapping.
			dbUser.ExtUserID = "INT" + user.ID.ToString();
			dbUser.Title = "Mobile";
			// Names are cut to at most 32 characters by TrimNameString before they are sent.
			dbUser.FirstName = SaltoEntityManager.TrimNameString(user.FirstName, 32);
			dbUser.LastName = SaltoEntityManager.TrimNameString(user.SecondName, 32);
			dbUser.PhoneNumber = user.CustomFieldAccessor.GetValue(mobileParams.CustomFieldName) as string;
			dbUser.MobileAppType = 2;

			// The user is serialised to XML first so that the custom field data can be added to
			// its root element before it is wrapped in the insert request.
			XElement userElement = XDocument.Parse(IntegrationSerializeHelper.SerializeItem<SaltoDBUser>(dbUser)).Root;
			CustomFieldData customField = saltoInstance.EntityManager.GetCustomFieldMap(typeof(User));
			if (customField == null)
				throw new Exception("The Salto instance has no custom field for Integriti users");

			saltoInstance.EntityManager.AddCustomFieldData(user, userElement, customField);

			string saltoCommand = IntegrationSerializeHelper.SerializeItem<XElement>(new XElement("RequestCall",
				new XElement("RequestName", "SaltoDBUser.Insert"),
				new XElement("Params", userElement)));

			var saltoAnswer = saltoInstance.Connection.SendSaltoGenericRequest<SaltoParamsClass>(saltoCommand);
			if (saltoAnswer == null)
				throw new Exception("Failed to create a Salto mobile user for user " + user + SaltoPluginResources.SaltoFailedToSyncCredential);
			if (saltoAnswer.HasException)
				throw new Exception("Failed to create a Salto mobile user for user " + user + ". Ack: " + saltoAnswer.Exception.Code + " saltoresponse" + saltoAnswer.Exception.Message);

			// This queues the mapping from the Integriti user ID to the new ExtUserID as a mobile
			// user entity; GenerateMobileCredential depends on it being readable right afterwards.
			saltoInstance.EntityManager.QueueEntity(typeof(User), user.ID, dbUser.ExtUserID, SaltoEntityType.MobileUser, user.ToString());
			return dbUser;
		}

		/// <summary>
		/// Asks Salto to issue a new mobile key to the user with this ExtUserID. The call returns
		/// nothing and throws when there is no answer or the answer carries an exception.
		/// </summary>
		private static void AssignNewKey(SaltoPersistedConnection.SaltoInstance saltoInstance, string employeeNumber, User user)
		{
			SaltoAssignNewMobileKeyRequest saltoAssignNewMobileKeyRequest = new SaltoAssignNewMobileKeyRequest();
			SaltoAssignNewMobileKeyParams saltoAssignNewMobileKeyParams = new SaltoAssignNewMobileKeyParams();
			saltoAssignNewMobileKeyParams.ExtUserID = employeeNumber;
			saltoAssignNewMobileKeyRequest.Params = saltoAssignNewMobileKeyParams;

			var saltoAnswer = saltoInstance.Connection.SendSaltoGenericRequest<SaltoAssignMobileKeyResponse>(IntegrationSerializeHelper.SerializeItem<SaltoAssignNewMobileKeyRequest>(saltoAssignNewMobileKeyRequest));

			if (saltoAnswer == null)
				throw new Exception("Failed to generate an email credential for user " + user + SaltoPluginResources.SaltoFailedToSyncCredential);
			else if (saltoAnswer.HasException)
				throw new Exception("Failed to generate an email credential for user " + user + ". Ack: " + saltoAnswer.Exception.Code + " saltoresponse" + saltoAnswer.Exception.Message);
		}

		/// <summary>
		/// Has the encoder write a Salto key for the user that existingThirdPartyUserID identifies,
		/// and returns the card built from the ROM code Salto reports.
		/// </summary>
		internal static GenerateCredentialResult GenerateEncoderCredential(
		                                                                   DeviceInfo deviceInfo,
		                                                                   GenerateExternalEncoderCredentialParams encoderParams,
		                                                                   User user,
		                                                                   string existingThirdPartyUserID)
		{
			if (string.IsNullOrWhiteSpace(existingThirdPartyUserID))
				throw new Exception("Params invalid for user : " + user + SaltoPluginResources.SaltoGenerateMobileCredentialParamsError);

			// The stored third-party ID is parsed back into a SaltoUserID, and its physical
			// credential ID serves as the Salto employee number.
			var userEmployeeNumber = new SaltoUserID(existingThirdPartyUserID).PhysicalCredID;
			if (string.IsNullOrWhiteSpace(userEmployeeNumber))
				throw new Exception("Params invalid for user : " + user + ". There was no userEmployeeNumber set");

			if (deviceInfo == null || deviceInfo.DeviceType != DeviceType.EXTERNAL_ENCODER)
				throw new Exception("Salto encoder credential generation failed. The device passed through " + deviceInfo?.ToString() + " was not a valid External Encoder");

			var saltoInstance = SaltoPersistedConnection.GetSaltoInstance(deviceInfo.ParentDevice);
			if (saltoInstance == null)
				throw new Exception("Salto encoder credential generation failed. Salto instance was null on device passed through " + deviceInfo?.ParentDevice?.ToString() + ".");

			// The check fails only when both values are null; if just one is set, it passes.
			if (saltoInstance.DeviceData.CurrentGenerationCardTemplate == null && saltoInstance.DeviceData.EncoderSerialDevicePortName == null)
				throw new Exception("Salto encoder credential generation failed. Salto instance " + deviceInfo?.ParentDevice?.ToString() + " does not have a valid EncoderBaudRate and EncoderSerialDevicePortName");


			// A cached encoder template takes precedence over the current generation card
			// template.
			var cardType = saltoInstance.DeviceData.CachedEncoderTemplate ?? saltoInstance.DeviceData.CurrentGenerationCardTemplate;

			// With Override or Autodetect formats, the card number cannot come from Integriti, so
			// it is taken from Salto's ROM code after encoding.
			var bypassSaltoTemplate = cardType.Format.CardType == CardTypes.Override || cardType.Format.CardType == CardTypes.Autodetect;

			var card = new Card();
			card.CardType = cardType;

			// For other formats, the card data is encoded before the Salto request, so a codec
			// failure stops the flow before any key is assigned.
			if (!bypassSaltoTemplate)
			{
				card.CardNumber = encoderParams.CardNumber;
				cardType.Format.Codec.ToCardData(cardType.Format, cardType, card);
			}

			var assignKeyRequest = new SaltoAssignNewEncoderKeyRequest();
			var assignKeyParams = new SaltoAssignNewEncoderKeyParams();

			// The as cast gives null when the device Id is not a string.
			assignKeyParams.EncoderID = deviceInfo.Id as string;
			assignKeyParams.ExtUserID = userEmployeeNumber;
			assignKeyParams.OperatorPassword = 1;
			assignKeyParams.Timeout = 30;
			assignKeyParams.KeyNumber = 1;

			assignKeyRequest.Params = assignKeyParams;

			var saltoCommand = IntegrationSerializeHelper.SerializeItem<SaltoAssignNewEncoderKeyRequest>(assignKeyRequest);

			var generateCredResponse = saltoInstance.Connection.SendSaltoGenericRequest<SaltoNewEncoderKeyResponse>(saltoCommand);
			if (generateCredResponse.HasException)
				throw new Exception("On device " + deviceInfo + " for user " + user + " An exception occurred within the Salto API : " + generateCredResponse.Exception.Code + " saltoresponse" + generateCredResponse.Exception.Message);

			var saltoCardNumber = generateCredResponse.Params.ROMCode;

			// MessageBox.Show is modal, so generation waits here until the operator closes the
			// box.
			if (saltoInstance.DeviceData.ShowEncoderCardNumber)
				MessageBox.Show(saltoCardNumber);

			if (bypassSaltoTemplate)
			{
				// The ROM code is read as a decimal ulong and written back, which drops leading
				// zeros ("00123" gives "123"); non-numeric or too-large values throw a
				// FormatException or OverflowException.
				card.CardNumber = ulong.Parse(saltoCardNumber).ToString();
				cardType.Format.Codec.ToCardData(cardType.Format, cardType, card);
			}
			else
			{
				// The hex card data is replaced by Salto's ROM code, and the requested card number
				// stays the same.
				card.CardDataHex = saltoCardNumber;
				card.CardNumber = encoderParams.CardNumber;
			}

			var generatedCredential = new GenerateCredentialResult();

			var encoderCard = new ExternalEncoderCardData();
			encoderCard.Card = card;
			encoderCard.DisplayName = card.ToString();
			encoderCard.ExternalCardNumber = saltoCardNumber;
			generatedCredential.GeneratedCredential = encoderCard;
			// The employee number is returned as the third-party user ID so that later calls can
			// pass it back in as existingThirdPartyUserID.
			generatedCredential.CreatedThirdPartyUserId = (string)userEmployeeNumber;
			generatedCredential.CredentialSerialNumber = saltoCardNumber;

			return generatedCredential;
		}
	}
}
