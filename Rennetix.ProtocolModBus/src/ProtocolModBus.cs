/*
 * Reads and writes Modbus registers and bits for one slave device through a shared driver, and
 * stores read results in the service cache. ReadOperation, ReadOperationNoRetryInIOException,
 * Write and WriteResetDevice each take the driver's protection first and release it in a finally
 * block, connecting or opening the driver as needed and closing it afterwards. ReadServiceForced
 * gets a read function for the service's function code from ReadServiceForcedByFunctionCode and
 * passes it to ReadOperation. ReadOperation splits the range into chunks of at most 125 words,
 * retries each chunk, and joins the results; the caller then pushes them into the cache and reads
 * the service value back. Writes go from WriteServiceForced to Write, which retries and returns a
 * command result, while WriteResetDevice counts a missing reply as success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Protocol;
using NModbus;
using Rennetix.Driver;
using Rennetix.Services;
using Rennetix.Device;
using System.Threading;
using log4net;
using ManagerExtension = Rennetix.Manager.SingManager;
using System.Diagnostics;
using Rennetix.Modules.Cache;

namespace Rennetix.ProtocolModBus
{
	/// <summary>
	/// Partial implementation of framed protocol modbus
	/// This class allow to load XML config file
	/// </summary>
	public class ProtocolModBus : Protocol.Protocol
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(ProtocolModBus));
		/// <summary>
		/// Attempt budget shared by reads and writes: with 3, CheckReadOperationRetry allows at
		/// most three read attempts per chunk, and Write and WriteResetDevice loop at most three
		/// times.
		/// </summary>
		protected static readonly int MAX_CONX_RETRY = 3;
		public const ushort IP_PORT_RTU = 503;
		/// <summary>
		/// 502 is the standard Modbus TCP port.
		/// </summary>
		public const ushort IP_PORT_NATIVE = 502;
		public const int ERROR_OFFSET = -200;
		public const int ERROR_OVERFLOW = -201;
		/// <summary>
		/// Erreur lors de l'écriture
		/// </summary>
		public const int ERROR_WRITE = -202;

		/// <summary>
		/// ModBus exchange max length limit. It is different for Read or Write cmd.
		/// </summary>
		public const ushort MAX_NUMBER_OF_WORDS_TO_READ = 125;
		/// <summary>
		/// 2000 is the Modbus limit on bits per read request, and 125 above is the matching limit
		/// on registers per read, which ReadOperation uses as its chunk size.
		/// </summary>
		public const ushort MAX_NUMBER_OF_BITS_CONTIGUOUS_TO_READ = 2000;

		/// <summary>
		/// Stays null when the constructor receives a configuration of another type; SlaveAddress
		/// then reports 0.
		/// </summary>
		protected ProtocolModBusCfg m_ModBusCfg;
		/// <summary>
		/// Fetched once from the manager singleton when the object is created; ReadServiceForced
		/// skips the cache update when it is null.
		/// </summary>
		private ICache m_Cache = ManagerExtension.Instance.CacheMgr;
		/// <summary>
		/// Set only when the driver passed to the constructor implements IModBusDriver; every
		/// register and bit call goes through its Master.
		/// </summary>
		protected IModBusDriver m_ModBusDriver = null;

		// Public commun to all MODBUS protocol (uncompleted)
		public const string XML_ATTR_SLAVEADDR = "SlaveAddr";
		/// <summary>
		/// Standard Modbus read function codes, matched against ServiceModBusCfg.FunctionCode in
		/// ReadServiceForcedByFunctionCode.
		/// </summary>
		const byte FUNCTION_CODE_READCOILS = 1;
		const byte FUNCTION_CODE_READDISCRETEINPUTS = 2;
		const byte FUNCTION_CODE_READHOLDINGREGISTERS = 3;
		const byte FUNCTION_CODE_READINPUTREGISTERS = 4;

		/// <summary>
		/// A type mismatch is only logged at debug level, so the object is still built: with a
		/// wrong config neither m_ModBusCfg nor Config is assigned, and with a wrong driver
		/// m_ModBusDriver stays null.
		/// </summary>
		public ProtocolModBus(Driver.Driver driver, ProtoCfg protocfg)
			: base(driver)
		{
			if (protocfg is ProtocolModBusCfg)
			{
				this.m_ModBusCfg = protocfg as ProtocolModBusCfg;
				Config = protocfg;
				if (Driver is IModBusDriver)
				{
					m_ModBusDriver = Driver as IModBusDriver;
				}
				else
				{
					log.Debug("ERROR : Driver is not a IModBusDriver in public ProtocolModBus(Rennetix.Driver.Driver driver, ProtoCfg protocfg)");
				}
			}
			else
			{
				log.Debug("ERROR : protocfg is not a ProtocolModBusCfg in public ProtocolModBus(Rennetix.Driver.Driver driver, ProtoCfg protocfg)");
			}
		}

		/// <summary>
		/// The modbus address of the IED (slave)
		/// </summary>
		public byte SlaveAddress
		{
			get { return (this.m_ModBusCfg == null) ? (byte)0 : this.m_ModBusCfg.SlaveAddr; }
		}

		/// <summary>
		/// Returns false without connecting when there is no driver or its protection cannot be
		/// taken; otherwise it reports the driver state right after Connect.
		/// </summary>
		public override bool Connect()
		{
			bool isConnected = false;

			if (this.Driver != null)
			{
				if (Driver.GetProtection())
				{
					this.Driver.Connect();
					isConnected = this.Driver.IsConnected;
					this.Driver.ReleaseProtection();
				}
			}

			return isConnected;
		}

		public override bool IsConnected
		{
			get { return (this.Driver != null && this.Driver.IsConnected); }
		}

		/// <summary>
		/// Lecture des registres pour le protocole Modbus
		/// </summary>
		/// <param name="startAddr"></param>
		/// <param name="len"></param>
		/// <returns></returns>
		public ushort[] ReadOperation(ushort startAddr, ushort len, Func<ushort, ushort, ushort[]> ReadingAction = null)
		{
			// Returns the joined words for startAddr up to startAddr+len-1, or null when len is 0,
			// protection is not granted, the driver will not connect, or any chunk fails after its
			// retries. ReadingAction receives each chunk's start address and count; when it is
			// null, holding registers are read.
			ushort[] tabReadValues = null;
			ushort[] tabResultValues = null;

			ushort startAddress = startAddr;
			int retryCount = 0;
			bool again = true;

			bool oldIsReady = IsReady;

			// Without the protection nothing is read and null is returned, and IsReady keeps its
			// previous value.
			if (Driver.GetProtection())
			{
				try
				{
					if (!this.Driver.IsConnected)
					{
						this.Driver.Connect();
					}

					ushort length = len;
					ushort numberOfWordsToRead = 0;

					if (Driver.IsConnected)
					{
						// Each pass reads one chunk. Example: len 300 gives chunks of 125, 125 and
						// 50 words at startAddr, startAddr+125 and startAddr+250. again is cleared
						// here and set back only after a chunk succeeds, so one failed chunk ends
						// the loop.
						while (length > 0 & again)
						{
							ushort[] tabReadValuesTemp = null;
							again = false;

							// The >= test means a length of exactly 125 is read in one chunk and
							// leaves length at 0.
							if (length >= ProtocolModBus.MAX_NUMBER_OF_WORDS_TO_READ)
							{
								numberOfWordsToRead = ProtocolModBus.MAX_NUMBER_OF_WORDS_TO_READ;
								length -= ProtocolModBus.MAX_NUMBER_OF_WORDS_TO_READ;
							}
							else
							{
								numberOfWordsToRead = length;
								length = 0;
							}

							log.DebugFormat("Before ModBus Read::Slave={0}::TimeStamp={0}", this.SlaveAddress, DateTime.Now);

							// Reset for each chunk so that every chunk gets its own attempt
							// budget.
							retryCount = 0;

							// With MAX_CONX_RETRY at 3, the post-increment makes the check see 0,
							// 1 and 2, so a chunk gets at most three attempts; the loop also stops
							// as soon as a read returns an array.
							while (tabReadValues == null && CheckReadOperationRetry(retryCount++))
							{
								try
								{
									log.Debug(string.Format("After ModBus ReadOperation ::Slave={0}::StartAddress={1}::numberOfWordsToRead={2}::InitialStartAddr={3}", 
										m_ModBusCfg.SlaveAddr, startAddress, numberOfWordsToRead, startAddr));

									// A non-null ReadingAction replaces the default holding
									// register read, which lets coil, discrete input and input
									// register reads share this chunking.
									tabReadValues = ReadingAction != null ? ReadingAction(startAddress, numberOfWordsToRead) : m_ModBusDriver.Master.ReadHoldingRegisters(m_ModBusCfg.SlaveAddr, startAddress, numberOfWordsToRead);

									log.Debug(string.Format("After ModBus ReadOperation ::Slave={0}::StartAddress={1}::numberOfWordsToRead={2}::InitialStartAddr={3}", 
										m_ModBusCfg.SlaveAddr, startAddress, numberOfWordsToRead, startAddr));

									IsReady = true;
								}
								catch (ThreadAbortException ae)
								{
									// On a thread abort the driver is disconnected; the runtime
									// raises the abort again at the end of each catch block, so
									// the finally below still releases the protection.
									Driver.Disconnect();

									log.Error(
										string.Format("ModBus ReadOperation exception::Driver={0}::Slave={1}::StartAddress={2}::Retry={3}/{4}", 
											this.Driver, this.SlaveAddress, startAddr, retryCount, MAX_CONX_RETRY), 
										ae);
								}
								catch (Exception e)
								{
									IsReady = false;
									// retryCount was already post-incremented, so here it equals
									// the number of the attempt just made: after attempts 1 and 2
									// the driver is reconnected, after attempt 3 the code only
									// logs.
									if (CheckReadOperationRetry(retryCount))
									{
										log.Error(
											string.Format("ModBus ReadOperation exception, try to reconnect and retry::Driver={0}::Slave={1}::StartAddress={2}::Retry={3}/{4}",
												this.Driver, this.SlaveAddress, startAddr, retryCount, MAX_CONX_RETRY), 
											e);

										// After attempt 1 the driver reconnects only if it reports
										// being disconnected; after attempt 2 the else branch
										// forces Connect and Open whatever the reported state.
										if (retryCount < ProtocolModBus.MAX_CONX_RETRY - 1)
										{
											if (Driver.IsConnected)
											{
												log.InfoFormat("Driver is already connected::Driver={0}::Slave={1}", Driver, this.SlaveAddress);
											}
											else
											{
												log.ErrorFormat("Driver is not connected anymore => Try to reconnect::Driver={0}::Slave={1}", Driver, this.SlaveAddress);

												Driver.Connect();
												Driver.Open();
											}

										} //if (retryCount < ProtocolModBus.MAX_CONX_RETRY - 1)
										else
										{
											log.ErrorFormat("Last retry. Force of driver reconnection. Driver.IsConnect seems at {0}::Driver={1}::Slave={2}"
														, Driver.IsConnected, this.Driver, this.SlaveAddress);

											Driver.Connect();
											Driver.Open();
										}
									} //if (CheckReadOperationRetry(retryCount))
									else
									{
										log.ErrorFormat("Number max of retry reached. No correct answer received => End of try::Driver={0}::Slave={1}", Driver, this.SlaveAddress);
									}
								} //catch (Exception e)
							} //while (tabReadValues == null && CheckReadOperationRetry(retryCount++))

							log.DebugFormat("After ModBus Read::Driver={0}::Slave={1}::TimeStamp={2}", this.Driver, this.SlaveAddress, DateTime.Now);

							if (tabReadValues != null )
							{
								log.DebugFormat("Read data::Driver={0}::Slave={1}::TimeStamp={2}::Data={3}", this.Driver, this.SlaveAddress, DateTime.Now, tabReadValues);

								// Advancing only on success keeps the next chunk contiguous with
								// the words already collected.
								startAddress += numberOfWordsToRead;

								// Appends by building a new array: 125 collected words plus 50 new
								// ones give 175, with the new words starting at index 125.
								if (tabResultValues != null)
								{
									tabReadValuesTemp = new ushort[tabResultValues.Length + tabReadValues.Length];
									tabResultValues.CopyTo(tabReadValuesTemp, 0);
									tabReadValues.CopyTo(tabReadValuesTemp, tabResultValues.Length);

									tabResultValues = tabReadValuesTemp;
								}
								else
								{
									tabResultValues = tabReadValues;
								}

								// Cleared so that the retry loop of the next chunk runs, because
								// that loop stops as soon as this is non-null.
								tabReadValues = null;
								again = true;

							}
							else
							{
								log.WarnFormat("No data read::Driver={0}::Slave={1}::TimeStamp={2}", this.Driver, this.m_ModBusCfg.SlaveAddr, DateTime.Now);

								// Drops the chunks already read, so a partial range is never
								// returned.
								tabResultValues = null;
							}
						} // while (length > 0 & again)

						// Closed only after a connected read sequence; the outer finally still
						// releases the protection on every path.
						Driver.Close();
					} //if (Driver.IsConnected)
					else
					{
						IsReady = false;
						log.ErrorFormat("Driver is closed => Stop of reading::Driver{0}::Slave={1}", this.Driver, this.SlaveAddress);
					}
				}
				catch (Exception e)
				{
					// Exceptions that escape the chunk loop are logged and not rethrown; whatever
					// tabResultValues held at that point is returned.
					log.Error(string.Format("ReadOperation::Driver={0}::Slave={1}", this.Driver, this.SlaveAddress), e);
				}
				finally
				{
					Driver.ReleaseProtection();
				}
			}

			// Reports the IsReady state left by this call, or by an earlier call when no read ran.
			if (!IsReady)
			{
				log.WarnFormat("The protocol os this device has been disabled => wait the Polling thread to check the communication et reactivate this protocol. ReadOperation::Driver={0}::Slave={1}::Proto={2}", this.Driver, this.SlaveAddress, this.ToString());
			}

			return tabResultValues;
		}

		public ushort[] ReadOperationNoRetryInIOException(ushort startAddr, ushort len)
		{
			// Same chunking as ReadOperation, but only over holding registers. The driver is
			// prepared with Open instead of an IsConnected check, and each chunk gets a single
			// attempt, because every catch sets retryCount to MAX_CONX_RETRY so the loop check
			// fails.
			ushort[] tabReadValues = null;
			ushort[] tabResultValues = null;

			ushort startAddress = startAddr;
			int retryCount = 0;
			bool again = true;

			if (Driver.GetProtection())
			{
				try
				{
					// If Open returns false nothing is read, Close is not called, and null is
					// returned.
					if (Driver.Open())
					{
						ushort length = len;
						ushort numberOfWordsToRead = 0;

						while (length > 0 & again)
						{
							ushort[] tabReadValuesTemp = null;
							again = false;

							if (length >= ProtocolModBus.MAX_NUMBER_OF_WORDS_TO_READ)
							{
								numberOfWordsToRead = ProtocolModBus.MAX_NUMBER_OF_WORDS_TO_READ;
								length -= ProtocolModBus.MAX_NUMBER_OF_WORDS_TO_READ;
							}
							else
							{
								numberOfWordsToRead = length;
								length = 0;
							}

							log.DebugFormat("Before ModBus Read::Slave={0}::TimeStamp={0}", m_ModBusCfg.SlaveAddr, DateTime.Now);

							retryCount = 0;
							while (tabReadValues == null && CheckReadOperationRetry(retryCount++))
							{
								try
								{
									tabReadValues = m_ModBusDriver.Master.ReadHoldingRegisters(m_ModBusCfg.SlaveAddr, startAddress, numberOfWordsToRead);
									IsReady = true;
								}
								catch (System.IO.IOException)
								{
									// An IOException or SlaveException ends the chunk after a
									// reconnect and leaves IsReady unchanged.
									retryCount = MAX_CONX_RETRY;
									Driver.Connect();
								}
								catch (SlaveException)
								{
									retryCount = MAX_CONX_RETRY;
									Driver.Connect();
								}
								catch (Exception e)
								{
									// Because retryCount is forced to the limit first,
									// CheckReadOperationRetry(3) below is false, so the else
									// branch connects and opens the driver again.
									retryCount = MAX_CONX_RETRY;
									Driver.Connect();
									log.Error(string.Format("ModBus ReadOperationNoRetryInIOException exception, try to reconnect and retry::Slave={0}::Retry={1}", m_ModBusCfg.SlaveAddr, retryCount), e);

									IsReady = false;
									if (CheckReadOperationRetry(retryCount))
									{
										if (!Driver.IsConnected)
										{
											log.ErrorFormat("Try to reconnect::Slave={0}::Retry={1}::StartAddress={2}", m_ModBusCfg.SlaveAddr, retryCount, startAddr);
											Driver.Connect();
											Driver.Open();
										}
										else
										{
											log.ErrorFormat("We are already connected");
										}
									}
									else
									{
										Driver.Connect();
										Driver.Open();
										log.ErrorFormat("Number max of retry reached. No correct answer received => End of try::Slave={0}", m_ModBusCfg.SlaveAddr);
									}
								}
							}

							log.DebugFormat("After ModBus Read::Slave={0}::TimeStamp={0}", m_ModBusCfg.SlaveAddr, DateTime.Now);

							if (tabReadValues != null)
							{
								startAddress += numberOfWordsToRead;

								if (tabResultValues != null)
								{
									tabReadValuesTemp = new ushort[tabResultValues.Length + tabReadValues.Length];
									tabResultValues.CopyTo(tabReadValuesTemp, 0);
									tabReadValues.CopyTo(tabReadValuesTemp, tabResultValues.Length);

									tabResultValues = tabReadValuesTemp;
								}
								else
								{
									tabResultValues = tabReadValues;
								}

								tabReadValues = null;
								again = true;
							}
							else
							{
								// Drops the words from earlier chunks, so a partial result is
								// never returned.
								tabResultValues = null;
							}
						}

						Driver.Close();
					}
				}
				catch (Exception e)
				{
					log.ErrorFormat("ReadOperation::Slave={0}", m_ModBusCfg.SlaveAddr, e);
				}
				finally
				{
					Driver.ReleaseProtection();
				}
			}

			return tabResultValues;
		}

		/// <summary>
		/// Reads a service's words, stores them in the cache and returns the cached value. The
		/// error result is CmdNotDone when the cache gives no value, Timeout when the read returns
		/// null, and ERROR_CONFIG when the driver is missing or the configuration is not a Modbus
		/// service.
		/// </summary>
		public override ICmdResult ReadServiceForced(string s_dev_name, ServiceCfg configService, ParameterCfg configParameter = null, object cacheParam = null)
		{
			ICmdResult cmdResult = null;

			log.Debug("ModBus ReadServiceForced - deb");

			if (Driver != null && configService is ServiceModBusCfg)
			{
				ushort[] tabReadValues = null;
				ServiceModBusCfg servModbus = configService as ServiceModBusCfg;
				CValue serviceValue = null;
				try
				{
					log.InfoFormat("ReadService::Service={0}::Driver={1}::Slave={2}::Address={3}::Length={4}", configService?.FinalServiceName, this.Driver, this.SlaveAddress, servModbus.GetStartAddressByOccurency(cacheParam), servModbus.Len);

					// Dispatches on the function code and on the start address for the occurrence
					// in cacheParam; null means the read failed or the length was 0.
					tabReadValues = ReadServiceForcedByFunctionCode(s_dev_name, servModbus, cacheParam);

					if (tabReadValues != null)
					{
						if (m_Cache != null)
						{
							Stopwatch sw = Stopwatch.StartNew();
							// A frame is one read covering several services, and each service of
							// the same frame gets its own slice of the words.
							ServiceModBusFrameCfg framedServiceCfg = configService as ServiceModBusFrameCfg;

							if (framedServiceCfg != null)
							{
								// Iterates over a snapshot of the frame's services.
								// RelativeStartAddress is a service's offset inside the frame:
								// with 4, Skip drops the first four words and the service receives
								// the rest.
								foreach (ServiceModBusFrameCfg servCfgMod in framedServiceCfg.DicFrameToServices[framedServiceCfg.Frame].ToList())
								{
									// Do not update frame
									if (servCfgMod.ServiceList == null || servCfgMod.ServiceList.Count > 1)
									{
										if (servCfgMod.FinalServiceName != null)
										{
											// Warning: Updating the cache has a side effect since it will overwrite the initially store config
											m_Cache.UpdateService(s_dev_name, servCfgMod.FinalServiceName, tabReadValues.Skip(servCfgMod.RelativeStartAddress).ToArray(), cacheParam);
											log.DebugFormat("Update Cache for device {0} {1} (frame) {2}", s_dev_name, servCfgMod.FinalServiceName, sw.ElapsedMilliseconds);
										}
										else
										{
											log.Error(string.Format("Missing service '{0}' in frame '{1}'", servCfgMod.ServiceName, framedServiceCfg.Frame));
										}
									}
									// Update services composing the frame
									else
									{
										// A service whose list holds one name or none pushes the
										// same slice under each listed name, so an empty list
										// updates nothing.
										foreach(var serviceName in servCfgMod.ServiceList)
										{
											m_Cache.UpdateService(s_dev_name, serviceName, tabReadValues.Skip(servCfgMod.RelativeStartAddress).ToArray(), cacheParam);
											log.DebugFormat("Update Cache for device {0} {1} (frame) {2}", s_dev_name, servCfgMod.FinalServiceName, sw.ElapsedMilliseconds);
										}

									}
								}
							}
							// services
							else
							{
								// A plain service receives the whole array.
								m_Cache.UpdateService(s_dev_name, configService.FinalServiceName, tabReadValues, cacheParam);
								log.DebugFormat("Update Cache for device {0} {1}", s_dev_name, configService.FinalServiceName);
							}

							// The result comes from the cache, not from the raw words; with no
							// cache, serviceValue stays null and the next check yields CmdNotDone.
							serviceValue = m_Cache.ReadService(s_dev_name, configService.FinalServiceName, cacheParam);
						}


						// The null-conditional operator sends a null serviceValue and a null Value
						// down the same error path.
						if (serviceValue?.Value == null)
						{
							cmdResult = new CmdResult(s_dev_name, configService.FinalServiceName, (int)CmdResultCode.Error__CmdNotDone, "The data read is Null or Reserved");
						}
						else
						{
							cmdResult = new CmdResultOK(s_dev_name, configService.FinalServiceName, serviceValue);
						}
					}
					else
					{
						// A null read means every attempt failed or no read ran, so it is reported
						// as a timeout under ServiceName.
						cmdResult = new CmdResult(s_dev_name, configService.ServiceName, (int)CmdResultCode.Error__Timeout, string.Format("Unable to read the data for slave {0}", this.m_ModBusCfg.SlaveAddr.ToString()));
					}
				} //try
				catch (TimeoutException e) // Specialized error when TimeoutException occurs, this usually means that device does not reply
				{
					string errorMessage = string.Format("Device {0} is not responding", this.m_ModBusCfg.SlaveAddr);
					log.Info(errorMessage, e);
					cmdResult = new CmdResult(s_dev_name, configService.ServiceName, (int)CmdResultCode.Error__Timeout, errorMessage);
				} catch (Exception e)
				{
					// Other exceptions are only logged, and cmdResult stays null.
					log.Error(string.Format("Read error for device {0} and service {1}", s_dev_name, configService.ServiceName), e);
				}
			} //if (Driver != null && configService is ServiceModBusCfg)
			else
			{
				// Reached both when the driver is null and when the configuration is not a
				// ServiceModBusCfg.
				cmdResult = new CmdResult(s_dev_name, configService.ServiceName, CmdResult.ERROR_CONFIG, "service.Cfg is not ServiceModBusCfg");
			}

			log.Debug($"ModBus ReadServiceForced {configService.ServiceName} freq={configService.Frequency} - fin");

			return cmdResult;
		}

		/// <summary>
		/// Only the register array of the value is written, and its coils are not sent. A value or
		/// configuration of another type yields code -1. A null result from Write, returned when
		/// protection is not granted or the driver will not connect, becomes ERROR_WRITE.
		/// </summary>
		public override ICmdResult WriteServiceForced(string s_device_name, ServiceCfg serviceCfg, IProtoValue value, object cacheParam = null)
		{
			ICmdResult cmdResult = null;
			ServiceModBusCfg serv_modbus = null;

			if (serviceCfg is ServiceModBusCfg && value is ModBusValue)
			{
				ModBusValue modbusvalue = value as ModBusValue;
				serv_modbus = serviceCfg as ServiceModBusCfg;

				// The target address is shifted by the load number in cacheParam, just as for
				// reads.
				cmdResult = Write(s_device_name, serv_modbus, serv_modbus.GetStartAddressByOccurency(cacheParam), modbusvalue.ValueAsRegisters);
			}
			else
			{
				cmdResult = new CmdResult(s_device_name, serviceCfg.ServiceName, -1);
			}

			if (cmdResult == null)
			{
				cmdResult = new CmdResult(s_device_name, serviceCfg.ServiceName, ERROR_WRITE);
			}

			return cmdResult;

		}

		/// <summary>
		///  Write in modbus data
		/// </summary>
		/// <param name="deviceName">Wrote device </param>
		/// <param name="serviceCfg">Wrote service</param>
		/// <param name="startAddress">start adress to write</param>
		/// <param name="regs">registers data to write </param>
		/// <returns></returns>
		public ICmdResult Write(string deviceName, ServiceModBusCfg serviceCfg, ushort startAddress, ushort[] regs)
		{
			// Each pass makes one write attempt and the loop stops once cmdResult is set: a
			// success, a forbidden result on NotImplementedException, or an error after the third
			// failure. Returns null when protection is not granted or the driver stays
			// disconnected.
			ICmdResult cmdResult = null;
			int retryCount = 0;

			if (Driver.GetProtection())
			{
				try
				{
					log.InfoFormat("ModBus WriteOperation::Service={0}::Driver=={1}::Slave={2}::Address={3}::Length={4}", serviceCfg?.FinalServiceName, this.Driver, this.SlaveAddress, startAddress, regs.Length);

					if (!Driver.IsConnected)
					{
						Driver.Connect();
					}

					if (Driver.IsConnected)
					{
						retryCount = 0;
						while (cmdResult == null && retryCount < ProtocolModBus.MAX_CONX_RETRY)
						{
							retryCount++;
							try
							{
								// A single word uses the single register write, and longer arrays
								// use the multiple register write.
								if (regs.Length == 1)
								{
									m_ModBusDriver.Master.WriteSingleRegister(m_ModBusCfg.SlaveAddr, startAddress, regs[0]);
								}
								else
								{
									m_ModBusDriver.Master.WriteMultipleRegisters(m_ModBusCfg.SlaveAddr, startAddress, regs);
								}
								cmdResult = new CmdResultOK(deviceName, serviceCfg.ServiceName);
							}
							catch (NotImplementedException nie)
							{
								log.ErrorFormat("ModBus Write exception: Not implemented => No retry: {0}", nie.Message);
								
								// Setting cmdResult ends the loop, so this case is not retried.
								cmdResult = new CmdResultForbidden(deviceName, serviceCfg.ServiceName, $"write register {startAddress} on slave {m_ModBusCfg.SlaveAddr}");
							}
							catch (TimeoutException ex) 
							{
								log.ErrorFormat("ModBus Write exception, try to reconnect and retry no {1}: {0}", ex.Message, retryCount);

								// retryCount is incremented before the try, so failures 1 and 2
								// reconnect and the third failure takes the else branch and stops.
								if (retryCount < ProtocolModBus.MAX_CONX_RETRY)
								{
									CheckConnectionAndReconnect();
								}
								else
								{
									log.ErrorFormat("Number max of retry reached. No correct answer received => End of try.");
									cmdResult = new CmdResult(deviceName, serviceCfg.ServiceName, (int)CmdResultCode.Error__Timeout, string.Format("Device {0} is not responding", this.m_ModBusCfg.SlaveAddr.ToString()));
								}
							}
							catch (Exception e)
							{
								log.ErrorFormat("ModBus Write exception, try to reconnect and retry no {1}: {0}", e.Message, retryCount);

								if (retryCount < ProtocolModBus.MAX_CONX_RETRY)
								{
									CheckConnectionAndReconnect();
								}
								else
								{
									log.ErrorFormat("Number max of retry reached. No correct answer received => End of try.");
									cmdResult = new CmdResult(deviceName, serviceCfg.ServiceName, (int)CmdResultCode.Error__Timeout, string.Format("Unable to read the data for slave {0}", this.m_ModBusCfg.SlaveAddr.ToString()));
								}
							}
						}
					}
				}
				finally
				{
					// Runs on every path inside the protection, including when the driver never
					// connected.
					Driver.Close();
					Driver.ReleaseProtection();
				}
			}

			return cmdResult;

		}

		/// <summary>
		///  Write in modbus data
		/// </summary>
		/// <param name="deviceName">Wrote device </param>
		/// <param name="serviceCfg">Wrote service</param>
		/// <param name="startAddress">start adress to write</param>
		/// <param name="regs">registers data to write </param>
		/// <returns></returns>
		public ICmdResult WriteResetDevice(string deviceName, ServiceModBusCfg serviceCfg, ushort startAddress, ushort[] regs)
		{
			// Same attempt loop as Write, but the driver is prepared with Open rather than
			// Connect, and a SlaveException or IOException ends the loop with a success result.
			// Returns null when protection is not granted or Open returns false.
			ICmdResult cmdResult = null;
			int retryCount = 0;

			if (Driver.GetProtection())
			{
				try
				{
					log.InfoFormat("ModBus WriteOperation Slave {2} adrdeb={0} len={1}", startAddress, regs.Length, this.m_ModBusCfg.SlaveAddr);

					if (Driver.Open())
					{
						retryCount = 0;
						while (cmdResult == null && retryCount < ProtocolModBus.MAX_CONX_RETRY)
						{
							retryCount++;
							try
							{
								if(regs.Length == 1)
								{
									m_ModBusDriver.Master.WriteSingleRegister(m_ModBusCfg.SlaveAddr, startAddress, regs[0]);
								}
								else
								{
									m_ModBusDriver.Master.WriteMultipleRegisters(m_ModBusCfg.SlaveAddr, startAddress, regs);
								}
								cmdResult = new CmdResultOK(deviceName, serviceCfg.ServiceName);
							}
							catch (NModbus.SlaveException sle)
							{
								log.ErrorFormat("WriteResetDevice: Device doesn't reply the reset command, so in case of device not responding, we return success: {0}", sle.Message);
								//In a case where the device does not answer, it's because the reset is actually done, so we return success.
								cmdResult = new CmdResultOK(deviceName, serviceCfg.ServiceName);
							}
							catch (System.IO.IOException ioe)
							{
								log.ErrorFormat("WriteResetDevice: Device doesn't reply the reset command, so in case of device not responding, we return success: {0}", ioe.Message);
								//In a case where the device does not answer, it's because the reset is actually done, so we return success.
								cmdResult = new CmdResultOK(deviceName, serviceCfg.ServiceName);
							}
							catch (Exception e)
							{
								log.ErrorFormat("ModBus Write exception, try to reconnect and retry no {1}: {0}", e.Message, retryCount);
								if (retryCount < ProtocolModBus.MAX_CONX_RETRY)
								{
									CheckConnectionAndReconnect();
								}
								else
								{
									log.ErrorFormat("Number max of retry reached. No correct answer received => End of try.");
									cmdResult = new CmdResult(deviceName, serviceCfg.ServiceName, (int)CmdResultCode.Error__Timeout, string.Format("Unable to read the data for slave {0}", this.m_ModBusCfg.SlaveAddr.ToString()));
								}
							}
						}
					}
				}
				finally
				{
					Driver.Close();
					Driver.ReleaseProtection();
				}
			}

			return cmdResult;
		}

		/// <summary>
		/// True for 0, 1 and 2 while MAX_CONX_RETRY is 3; the retryCount == 0 test keeps a first
		/// attempt even when the limit is 0 or less.
		/// </summary>
		protected bool CheckReadOperationRetry(int retryCount)
		{
			return (retryCount == 0 || (retryCount < ProtocolModBus.MAX_CONX_RETRY));
		}


		/// <summary>
		/// Charge la configuration du protocole
		/// </summary>
		/// <param name="xml_proto_config"></param>
		protected void LoadProtoConfig(XElement xml_proto_config)
		{
			// Replaces any configuration set by the constructor. The SlaveAddr attribute must
			// exist, because reading Value on a missing attribute throws NullReferenceException; a
			// value that does not parse as a byte leaves SlaveAddr as the new ProtocolModBusCfg
			// sets it.
			this.m_ModBusCfg = new ProtocolModBusCfg();
			Config = this.m_ModBusCfg;
			byte val;
			if (byte.TryParse(xml_proto_config.Attribute(ProtocolModBus.XML_ATTR_SLAVEADDR).Value, out val))
			{
				m_ModBusCfg.SlaveAddr = val;
			}
		}

		/// <summary>
		/// Contrôle de la connection et Reconnection
		/// </summary>
		private void CheckConnectionAndReconnect()
		{
			// Runs between write attempts and reconnects and reopens only when the driver reports
			// being disconnected.
			if (!Driver.IsConnected)
			{
				log.ErrorFormat("Try to reconnect");
				Driver.Connect();
				Driver.Open();
			}
			else
			{
				log.ErrorFormat("We are already connected");
			}
		}

		/// <summary>
		/// Appel la bonne fonction Modbus en fonction du code donnée en paramètre
		/// </summary>
		/// <param name="s_dev_name">Le nom du device utilisé pour le log</param>
		/// <param name="cfgServModbus">La configuration</param>
		/// <param name="cacheParam"></param>
		/// <returns>Les registres lus</returns>
		private ushort[] ReadServiceForcedByFunctionCode(string s_dev_name, ServiceModBusCfg cfgServModbus, object cacheParam = null)
		{

			// Codes 3 and 4 map to register reads. Codes 1 and 2 read bits and convert each one to
			// 1 or 0, so all four fit the ushort[] shape that ReadOperation chunks, and bit reads
			// are also chunked at 125. Any other code leaves null, and ReadOperation then reads
			// holding registers.
			Func<ushort, ushort, ushort[]> code;

			switch (cfgServModbus.FunctionCode)
			{
				case FUNCTION_CODE_READHOLDINGREGISTERS:
					code = ((ushort startAddress, ushort length) => m_ModBusDriver.Master.ReadHoldingRegisters(
						m_ModBusCfg.SlaveAddr,
						startAddress,
						length));
					break;
				case FUNCTION_CODE_READINPUTREGISTERS:
					code = ((ushort startAddress, ushort length) => m_ModBusDriver.Master.ReadInputRegisters(
						m_ModBusCfg.SlaveAddr,
						startAddress,
						length));
					break;
				case FUNCTION_CODE_READCOILS:
					code = ((ushort startAddress, ushort length) => Array.ConvertAll(
								m_ModBusDriver.Master.ReadCoils(
									m_ModBusCfg.SlaveAddr,
									startAddress,
									length),
								value => Convert.ToUInt16(value)));
					break;
				case FUNCTION_CODE_READDISCRETEINPUTS:
					code = ((ushort startAddress, ushort length) => Array.ConvertAll(
								m_ModBusDriver.Master.ReadInputs(
									m_ModBusCfg.SlaveAddr,
									startAddress,
									length),
								value => Convert.ToUInt16(value)));
					break;
				default:
					code = null;
					break;
			}

			// The start address depends on the load number in cacheParam: with StartAddress 100,
			// Occurency.Offset 20 and load 3, GetStartAddressByOccurency returns 100 + (3-1)*20 =
			// 140 and caches it for later calls with load 3.
			return ReadOperation(cfgServModbus.GetStartAddressByOccurency(cacheParam), cfgServModbus.Len, code);
		}
	}

}
