/*
 * Builds and runs SQL against the wap_myAccount table through DbHelperSQL, using a connection
 * string looked up once from the instance name given to the constructor. Single-row insert,
 * update, delete and fetch use parameters. The list and count queries append the caller's filter
 * and order text verbatim into the SQL. The paged queries call stored procedures by name with a
 * fixed table name and flags. GetModel and GetListVo turn DataSet rows back into
 * wap_myAccount_Model objects by parsing each column's text, and no field changes after
 * construction.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using BralaRia.ClassManager.ExUtility;
using System.Collections.Generic;
using BralaRia.ClassManager.Model;
namespace BralaRia.ClassManager.DAL
{
	/// <summary>
    /// 数据访问类:wap_myAccount
    /// </summary>
	public class wap_myAccount_DAL
	{
		/// <summary>
		/// Default only; the constructor replaces it before any query runs.
		/// </summary>
		private string _InstanceName = "ralnedexWAP_Check";
        private string _ConnStr = "";


        public wap_myAccount_DAL(string InstanceName)
        {
            _InstanceName = InstanceName;
            // Resolved once here, so every method of this instance uses the same database.
            _ConnStr = PubConstant.GetConnectionString(_InstanceName);

        }

		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(BralaRia.ClassManager.Model.wap_myAccount_Model model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into wap_myAccount(");
			strSql.Append("siteid,userid,book_classid,toType,money,remark,payTime,addTime,HangBiaoShi)");
			strSql.Append(" values (");
			strSql.Append("@siteid,@userid,@book_classid,@toType,@money,@remark,@payTime,@addTime,@HangBiaoShi)");
			// Appending select @@IDENTITY in the same batch returns the new row's identity value
			// as the scalar result.
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@siteid", SqlDbType.BigInt),
					new SqlParameter("@userid", SqlDbType.BigInt),
					new SqlParameter("@book_classid", SqlDbType.BigInt),
					new SqlParameter("@toType", SqlDbType.Int),
					new SqlParameter("@money", SqlDbType.Decimal),
					new SqlParameter("@remark", SqlDbType.NVarChar),
					new SqlParameter("@payTime", SqlDbType.BigInt),
					new SqlParameter("@addTime", SqlDbType.DateTime),
					new SqlParameter("@HangBiaoShi", SqlDbType.Int)};
			// Values are assigned by array position, so this order must match the parameter
			// declarations above; toType and HangBiaoShi are long in the model but declared as Int
			// here, so their values must fit in the Int range.
			parameters[0].Value = model.siteid;
			parameters[1].Value = model.userid;
			parameters[2].Value = model.book_classid;
			parameters[3].Value = model.toType;
			parameters[4].Value = model.money;
			parameters[5].Value = model.remark;
			parameters[6].Value = model.payTime;
			parameters[7].Value = model.addTime;
			parameters[8].Value = model.HangBiaoShi;

			object obj = DbHelperSQL.ExecuteScalar(_ConnStr,CommandType.Text,strSql.ToString(),parameters);
			// A null scalar yields 1 rather than an identity; otherwise the identity is narrowed
			// to int, e.g. a returned 42 becomes 42.
			if (obj == null)
			{
				return 1;
			}
			else
			{
				return Convert.ToInt32(obj);
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(BralaRia.ClassManager.Model.wap_myAccount_Model model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update wap_myAccount set ");
			strSql.Append("siteid=@siteid,");
			strSql.Append("userid=@userid,");
			strSql.Append("book_classid=@book_classid,");
			strSql.Append("toType=@toType,");
			strSql.Append("money=@money,");
			strSql.Append("remark=@remark,");
			strSql.Append("payTime=@payTime,");
			strSql.Append("addTime=@addTime,");
			strSql.Append("HangBiaoShi=@HangBiaoShi");
			// Every column except id is overwritten from the model, so unset numeric properties
			// write 0 into the row; if no row has this id nothing changes and no error is
			// reported.
			strSql.Append(" where id=@id  ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.BigInt),
					new SqlParameter("@siteid", SqlDbType.BigInt),
					new SqlParameter("@userid", SqlDbType.BigInt),
					new SqlParameter("@book_classid", SqlDbType.BigInt),
					new SqlParameter("@toType", SqlDbType.Int),
					new SqlParameter("@money", SqlDbType.Decimal),
					new SqlParameter("@remark", SqlDbType.NVarChar),
					new SqlParameter("@payTime", SqlDbType.BigInt),
					new SqlParameter("@addTime", SqlDbType.DateTime),
					new SqlParameter("@HangBiaoShi", SqlDbType.Int)};
			// @id is first in the array but last in the SQL text; parameters bind to placeholders
			// by name, not by position.
			parameters[0].Value = model.id;
			parameters[1].Value = model.siteid;
			parameters[2].Value = model.userid;
			parameters[3].Value = model.book_classid;
			parameters[4].Value = model.toType;
			parameters[5].Value = model.money;
			parameters[6].Value = model.remark;
			parameters[7].Value = model.payTime;
			parameters[8].Value = model.addTime;
			parameters[9].Value = model.HangBiaoShi;

			DbHelperSQL.ExecuteNonQuery(_ConnStr,CommandType.Text,strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(long id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from wap_myAccount ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.BigInt)			};
			parameters[0].Value = id;

			// The affected row count is not returned, so deleting a missing id is silent.
			DbHelperSQL.ExecuteNonQuery(_ConnStr,CommandType.Text,strSql.ToString(),parameters);
		}

        /// <summary>
		/// 得到一个对象实体
		/// </summary>
		public BralaRia.ClassManager.Model.wap_myAccount_Model GetModel(long id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 id,siteid,userid,book_classid,toType,money,remark,payTime,addTime,HangBiaoShi from wap_myAccount ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.BigInt)			};
			parameters[0].Value = id;

			// The model is created before the query but returned only when a row is found;
			// otherwise the caller gets null.
			BralaRia.ClassManager.Model.wap_myAccount_Model model=new BralaRia.ClassManager.Model.wap_myAccount_Model();
			DataSet ds=DbHelperSQL.ExecuteDataset(_ConnStr,CommandType.Text,strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
			
				// A database NULL turns into an empty string under ToString, so a NULL column is
				// skipped and its property keeps its default, e.g. 0 for the long fields.
				if(ds.Tables[0].Rows[0]["id"].ToString()!="")
				{
					model.id=long.Parse(ds.Tables[0].Rows[0]["id"].ToString());
				}
				if(ds.Tables[0].Rows[0]["siteid"].ToString()!="")
				{
					model.siteid=long.Parse(ds.Tables[0].Rows[0]["siteid"].ToString());
				}
				if(ds.Tables[0].Rows[0]["userid"].ToString()!="")
				{
					model.userid=long.Parse(ds.Tables[0].Rows[0]["userid"].ToString());
				}
				if(ds.Tables[0].Rows[0]["book_classid"].ToString()!="")
				{
					model.book_classid=long.Parse(ds.Tables[0].Rows[0]["book_classid"].ToString());
				}
				if(ds.Tables[0].Rows[0]["toType"].ToString()!="")
				{
					model.toType=long.Parse(ds.Tables[0].Rows[0]["toType"].ToString());
				}
				if(ds.Tables[0].Rows[0]["money"].ToString()!="")
				{
					model.money=decimal.Parse(ds.Tables[0].Rows[0]["money"].ToString());
				}
				// remark is copied without a check, so a NULL remark becomes an empty string
				// rather than null.
				model.remark=ds.Tables[0].Rows[0]["remark"].ToString();
				if(ds.Tables[0].Rows[0]["payTime"].ToString()!="")
				{
					model.payTime=long.Parse(ds.Tables[0].Rows[0]["payTime"].ToString());
				}
				if(ds.Tables[0].Rows[0]["addTime"].ToString()!="")
				{
					// The date goes to text and back using the current culture's format, so both
					// steps must run under the same culture.
					model.addTime=DateTime.Parse(ds.Tables[0].Rows[0]["addTime"].ToString());
				}
				if(ds.Tables[0].Rows[0]["HangBiaoShi"].ToString()!="")
				{
					model.HangBiaoShi=long.Parse(ds.Tables[0].Rows[0]["HangBiaoShi"].ToString());
				}
				return model;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public int GetListCount(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(*)");
			strSql.Append(" FROM wap_myAccount ");
			// strWhere must not be null because Trim is called on it; blank text counts every row,
			// otherwise the text is appended after where as raw SQL, e.g. "userid=5".
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// The count comes back as a scalar and is parsed through its text into int.
			return int.Parse(DbHelperSQL.ExecuteScalar(_ConnStr,CommandType.Text,strSql.ToString()).ToString() );
			 
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,siteid,userid,book_classid,toType,money,remark,payTime,addTime,HangBiaoShi ");
			strSql.Append(" FROM wap_myAccount ");
			// Same filter rule as GetListCount: blank means all rows, anything else is used as a
			// raw predicate.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.ExecuteDataset(_ConnStr,CommandType.Text,strSql.ToString());
		}

        /// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			// A Top of 0 or less adds no top clause, so all matching rows come back; e.g. Top=10
			// gives "select  top 10 id,...".
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" id,siteid,userid,book_classid,toType,money,remark,payTime,addTime,HangBiaoShi ");
			strSql.Append(" FROM wap_myAccount ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// filedOrder is used as raw order by text, e.g. "addTime desc"; both strWhere and
			// filedOrder must be non-null.
			if(filedOrder.Trim()!="")
			{
				strSql.Append(" order by " + filedOrder);
			}
			return DbHelperSQL.ExecuteDataset(_ConnStr,CommandType.Text,strSql.ToString());
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,int OrderType,string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			// Runs UP_GetRecordByPage as a text batch rather than with the stored-procedure
			// command type, with the parameters bound by name to the exec arguments.
			strSql.Append("exec UP_GetRecordByPage @tblName,@fldName,@PageSize,@PageIndex,@IsReCount,@OrderType,@strWhere");
			SqlParameter[] parameters = {
					new SqlParameter("@tblName", SqlDbType.VarChar),
					new SqlParameter("@fldName", SqlDbType.VarChar),
					new SqlParameter("@PageSize", SqlDbType.Int),
					new SqlParameter("@PageIndex", SqlDbType.Int),
					new SqlParameter("@IsReCount", SqlDbType.Int),
					new SqlParameter("@OrderType", SqlDbType.Bit),
					new SqlParameter("@strWhere", SqlDbType.VarChar),
					};
			// The table and field names are fixed and IsReCount is always 0; only page size, page
			// index, order type and filter come from the caller, and OrderType is passed from an
			// int into a Bit parameter.
			parameters[0].Value = "wap_myAccount";
			parameters[1].Value = "hangbiaoshi";
			parameters[2].Value = PageSize;
			parameters[3].Value = PageIndex;
			parameters[4].Value = 0;
			parameters[5].Value = OrderType;
			parameters[6].Value = strWhere;	
	     
			return DbHelperSQL.ExecuteDataset(_ConnStr,CommandType.Text,strSql.ToString(),parameters);
		}

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetList(long PageSize,long PageIndex,string strWhere,string ShowFldName,string OrderfldName,long TotalCount,int OrderType)
        {
            StringBuilder strSql=new StringBuilder();
            // Like the four-argument overload, but the caller chooses the shown fields, the order
            // field and the total count, while StatfldName is always an empty string.
            strSql.Append("exec UP_GetRecordByPageOrder @tblName,@fldName,@OrderfldName,@StatfldName,@TotalCount,@PageSize,@PageIndex,@IsReCount,@OrderType,@strWhere");
            SqlParameter[] parameters = {
					new SqlParameter("@tblName", SqlDbType.VarChar),
					new SqlParameter("@fldName", SqlDbType.VarChar),
					new SqlParameter("@OrderfldName", SqlDbType.VarChar),
					new SqlParameter("@StatfldName", SqlDbType.VarChar),
					new SqlParameter("@TotalCount", SqlDbType.Int),
					new SqlParameter("@PageSize", SqlDbType.Int),
					new SqlParameter("@PageIndex", SqlDbType.Int),
					new SqlParameter("@IsReCount", SqlDbType.Int),
					new SqlParameter("@OrderType", SqlDbType.Bit),
					new SqlParameter("@strWhere", SqlDbType.VarChar),
					};

            parameters[0].Value = "wap_myAccount";
            parameters[1].Value = ShowFldName;
            parameters[2].Value = OrderfldName; 
            parameters[3].Value = "";
            // The long arguments are bound to Int parameters, so TotalCount, PageSize and
            // PageIndex must fit in the Int range.
            parameters[4].Value = TotalCount;
            parameters[5].Value = PageSize;
            parameters[6].Value = PageIndex;
            parameters[7].Value = 0;
            parameters[8].Value = OrderType;
            parameters[9].Value = strWhere;	
            return DbHelperSQL.ExecuteDataset(_ConnStr,CommandType.Text,strSql.ToString(),parameters);
        }
        /// <summary>
        /// Sends the same procedure call as the seven-argument GetList, then maps each returned row
        /// to a model.
        /// </summary>
        public  List<wap_myAccount_Model> GetListVo(long PageSize, long PageIndex, string strWhere, string ShowFldName, string OrderfldName, long TotalCount, int OrderType)
        {
            StringBuilder strSql = new StringBuilder();
            List<wap_myAccount_Model> infolist = new List<wap_myAccount_Model>();
            strSql.Append("exec UP_GetRecordByPageOrder @tblName,@fldName,@OrderfldName,@StatfldName,@TotalCount,@PageSize,@PageIndex,@IsReCount,@OrderType,@strWhere");
            SqlParameter[] parameters = {
					new SqlParameter("@tblName", SqlDbType.VarChar),
					new SqlParameter("@fldName", SqlDbType.VarChar),
					new SqlParameter("@OrderfldName", SqlDbType.VarChar),
					new SqlParameter("@StatfldName", SqlDbType.VarChar),
					new SqlParameter("@TotalCount", SqlDbType.Int),
					new SqlParameter("@PageSize", SqlDbType.Int),
					new SqlParameter("@PageIndex", SqlDbType.Int),
					new SqlParameter("@IsReCount", SqlDbType.Int),
					new SqlParameter("@OrderType", SqlDbType.Bit),
					new SqlParameter("@strWhere", SqlDbType.VarChar),
					};

            parameters[0].Value = "wap_myAccount";
            parameters[1].Value = ShowFldName;
            parameters[2].Value = OrderfldName;
            parameters[3].Value = "";
            parameters[4].Value = TotalCount;
            parameters[5].Value = PageSize;
            parameters[6].Value = PageIndex;
            parameters[7].Value = 0;
            parameters[8].Value = OrderType;
            parameters[9].Value = strWhere;    
            DataSet ds = DbHelperSQL.ExecuteDataset(_ConnStr, CommandType.Text, strSql.ToString(), parameters);
            // Returns null, not an empty list, when the DataSet is missing, has no table or has no
            // rows, so callers must check for null.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {

              foreach (DataRow  dr in ds.Tables[0].Rows)
            {
                wap_myAccount_Model info = new wap_myAccount_Model();
                // Unlike GetModel, every column is parsed without an empty check, so a NULL value
                // throws FormatException, and a column absent from the result set throws when
                // looked up by name.
                info.id = long.Parse(dr["id"].ToString());
                info.siteid = long.Parse(dr["siteid"].ToString());
                info.userid = long.Parse(dr["userid"].ToString());
                info.book_classid = long.Parse(dr["book_classid"].ToString());
                info.toType = long.Parse(dr["toType"].ToString());
                info.money = decimal.Parse(dr["money"].ToString());
                info.remark = dr["remark"].ToString();
                info.payTime = long.Parse(dr["payTime"].ToString());
                info.addTime = DateTime.Parse(dr["addTime"].ToString());
                info.HangBiaoShi = long.Parse(dr["HangBiaoShi"].ToString());
                infolist.Add(info);
           }
             return infolist ;
            }
            else
            {
                return null; 
            }
        } 


		#endregion  BasicMethod
	}
}
