-- BriviTia's database, for PostgreSQL (the SQL Server stand-in in stubs/ hands the service's SQL here):
-- the tables and the stored procedures that the service calls, and the rows it needs to start.

create table neftparameterstable
(
    parametername varchar(100) primary key,
    parametervalue varchar(500)
);

create table bankmastertable
(
    bankstatus varchar(1) not null
);

create table branchmastertable
(
    branchcode varchar(20) primary key,
    branchname varchar(100)
);

create table accountmastertable
(
    branchcode varchar(20) references branchmastertable,
    accountid varchar(30),
    accountname varchar(100),
    balance numeric(18, 2) not null default 0,
    primary key (branchcode, accountid)
);

create table neftrtgsaccountvalidationtbl
(
    id serial primary key,
    identifier int,
    requestuuid varchar(100),
    requestdetails varchar(500),
    requestdate varchar(50),
    corporatecode varchar(50),
    branchcode varchar(20),
    accountid varchar(100),
    statusflag varchar(1),
    errorcode varchar(10),
    errordescription varchar(500),
    entrydatetime varchar(50)
);

create table NEFTTRtGSTransactionPostingTbl
(
    ClientUniqueId serial primary key,
    Identifier int,
    RequestUUID varchar(100),
    TransactionId varchar(100),
    RequestDatetime varchar(50),
    CorporateCode varchar(50),
    BranchCode varchar(20),
    AccountId varchar(100),
    TransactionAmount numeric(18, 2),
    PaymentMode varchar(50),
    ChequeDate varchar(50),
    ChequeNumber varchar(50),
    MicrNumber varchar(50),
    PaymentFlag varchar(10),
    PaymentType varchar(50),
    Successflag varchar(10),
    ErrorCode varchar(10),
    ErrorDescription varchar(500),
    TransPostId varchar(50),
    EntryDateTime varchar(50),
    UTRNumber varchar(100),
    RemitterIFSC varchar(20),
    BeneficiaryName varchar(200),
    RemitterName varchar(200),
    RemitterAccountNo varchar(100)
);

-- Credits to the accounts, and the postings queued while the bank's status is 'W' (their ids reserved in the same sequence).
create table neftrtgspostingtbl
(
    transpostid serial primary key,
    branchcode varchar(20),
    userid varchar(20),
    transactionamount numeric(18, 2),
    crbranchcode varchar(20),
    crcurrency varchar(3),
    accountid varchar(30),
    chequenumber varchar(50),
    paymenttype varchar(50),
    transid varchar(100),
    remittername varchar(200),
    remitterifsc varchar(20),
    remitteraccountno varchar(100),
    utrnumber varchar(100),
    postdatetime timestamp not null default now()
);

create table neftrtgsofflinetbl (like neftrtgspostingtbl including defaults including indexes);

create function spNeftRtgsAccountValidation(p_BranchCode varchar, p_AccountId varchar)
returns table (branchcode varchar, accountid varchar) as $$
    select a.branchcode, a.accountid from accountmastertable a where a.branchcode = p_BranchCode and a.accountid = p_AccountId;
$$ language sql;

create function spNeftRtgsSearchBranchCode(p_BranchCode varchar)
returns table (branchcode varchar) as $$
    select b.branchcode from branchmastertable b where b.branchcode = p_BranchCode;
$$ language sql;

create function spNeftRtgsAccountValidationEntry(p_Identifier int, p_RequestUUID varchar, p_RequestDetails varchar, p_RequestDate varchar,
    p_CorporateCode varchar, p_BranchCode varchar, p_AccountId varchar, p_StatusFlag varchar, p_ErrorCode varchar,
    p_ErrorDescription varchar, p_EntryDateTime varchar)
returns table (result int, message varchar) as $$
    insert into neftrtgsaccountvalidationtbl (identifier, requestuuid, requestdetails, requestdate, corporatecode, branchcode,
        accountid, statusflag, errorcode, errordescription, entrydatetime)
    values (p_Identifier, p_RequestUUID, p_RequestDetails, p_RequestDate, p_CorporateCode, p_BranchCode, p_AccountId,
        p_StatusFlag, p_ErrorCode, p_ErrorDescription, p_EntryDateTime);
    select 0, 'Entry created'::varchar;
$$ language sql;

-- 'C' records a request and gives back its ClientUniqueId; 'M' writes the outcome into the row p_ClientUniqueId.
create function spNeftRtgsTransactionPostingTblEntry(p_Identifier int, p_RequestUUID varchar, p_TransactionId varchar,
    p_RequestDatetime varchar, p_CorporateCode varchar, p_BranchCode varchar, p_AccountId varchar, p_TransactionAmount numeric,
    p_PaymentMode varchar, p_ChequeDate varchar, p_ChequeNumber varchar, p_MicrNumber varchar, p_PaymentFlag varchar,
    p_PaymentType varchar, p_Successflag varchar, p_ErrorCode varchar, p_ErrorDescription varchar, p_TransPostId varchar,
    p_EntryDateTime varchar, p_UTRNumber varchar, p_RemitterIFSC varchar, p_BeneficiaryName varchar, p_RemitterName varchar,
    p_RemitterAccountNo varchar, p_Mode varchar, p_ClientUniqueId int default 0)
returns table (result int, message varchar, clientuniqueid int) as $$
begin
    if p_Mode = 'M' then
        update NEFTTRtGSTransactionPostingTbl t set Successflag = p_Successflag, ErrorCode = p_ErrorCode,
            ErrorDescription = p_ErrorDescription, TransPostId = p_TransPostId
        where t.ClientUniqueId = p_ClientUniqueId;
        return query select 0, 'Entry updated'::varchar, p_ClientUniqueId;
    else
        return query insert into NEFTTRtGSTransactionPostingTbl (Identifier, RequestUUID, TransactionId, RequestDatetime,
            CorporateCode, BranchCode, AccountId, TransactionAmount, PaymentMode, ChequeDate, ChequeNumber, MicrNumber,
            PaymentFlag, PaymentType, Successflag, ErrorCode, ErrorDescription, TransPostId, EntryDateTime, UTRNumber,
            RemitterIFSC, BeneficiaryName, RemitterName, RemitterAccountNo)
        values (p_Identifier, p_RequestUUID, p_TransactionId, p_RequestDatetime, p_CorporateCode, p_BranchCode, p_AccountId,
            p_TransactionAmount, p_PaymentMode, p_ChequeDate, p_ChequeNumber, p_MicrNumber, p_PaymentFlag, p_PaymentType,
            p_Successflag, p_ErrorCode, p_ErrorDescription, p_TransPostId, p_EntryDateTime, p_UTRNumber, p_RemitterIFSC,
            p_BeneficiaryName, p_RemitterName, p_RemitterAccountNo)
        returning 0, 'Entry created'::varchar, NEFTTRtGSTransactionPostingTbl.ClientUniqueId;
    end if;
end;
$$ language plpgsql;

create function spNeftRtgsCheckingAlreadyPostedEntry(p_Identifier int, p_TransactionId varchar, p_RequestDatetime varchar)
returns table (result int, message varchar) as $$
    select count(*)::int, case when count(*) = 0 then 'Not posted' else 'Already posted' end::varchar
    from NEFTTRtGSTransactionPostingTbl
    where Identifier = p_Identifier and TransactionId = p_TransactionId and RequestDatetime = p_RequestDatetime and Successflag = '000';
$$ language sql;

create function spNeftRtgsTransactionPosting(p_BranchCode varchar, p_UserId varchar, p_TransactionAmount numeric,
    p_CrBranchCode varchar, p_CrCurrency varchar, p_AccountId varchar, p_ChequeNumber varchar, p_PaymentType varchar,
    p_TransId varchar, p_RemitterName varchar, p_RemitterIFSC varchar, p_RemitterAccountNo varchar, p_UTRNumber varchar)
returns table (result int, message varchar, transpostid int) as $$
begin
    update accountmastertable a set balance = balance + p_TransactionAmount
    where a.branchcode = p_CrBranchCode and a.accountid = p_AccountId;
    if not found then
        return query select 1, 'Account not found'::varchar, null::int;
        return;
    end if;
    return query insert into neftrtgspostingtbl (branchcode, userid, transactionamount, crbranchcode, crcurrency, accountid,
        chequenumber, paymenttype, transid, remittername, remitterifsc, remitteraccountno, utrnumber)
    values (p_BranchCode, p_UserId, p_TransactionAmount, p_CrBranchCode, p_CrCurrency, p_AccountId, p_ChequeNumber,
        p_PaymentType, p_TransId, p_RemitterName, p_RemitterIFSC, p_RemitterAccountNo, p_UTRNumber)
    returning 0, 'Transaction posted'::varchar, neftrtgspostingtbl.transpostid;
end;
$$ language plpgsql;

create function spNeftRtgsOfflineTableEntry(p_BranchCode varchar, p_UserId varchar, p_TransactionAmount numeric,
    p_CrBranchCode varchar, p_CrCurrency varchar, p_AccountId varchar, p_ChequeNumber varchar, p_PaymentType varchar,
    p_TransId varchar, p_RemitterName varchar, p_RemitterIFSC varchar, p_RemitterAccountNo varchar, p_UTRNumber varchar)
returns table (result int, message varchar, transpostid int) as $$
    insert into neftrtgsofflinetbl (branchcode, userid, transactionamount, crbranchcode, crcurrency, accountid, chequenumber,
        paymenttype, transid, remittername, remitterifsc, remitteraccountno, utrnumber)
    values (p_BranchCode, p_UserId, p_TransactionAmount, p_CrBranchCode, p_CrCurrency, p_AccountId, p_ChequeNumber,
        p_PaymentType, p_TransId, p_RemitterName, p_RemitterIFSC, p_RemitterAccountNo, p_UTRNumber)
    returning 0, 'Queued offline'::varchar, neftrtgsofflinetbl.transpostid;
$$ language sql;

insert into neftparameterstable values ('NEFTRTGSLogFilePath', '/tmp/brivitia/logs'), ('BranchCodeLength', '4');
insert into bankmastertable values ('A');
insert into branchmastertable values ('0001', 'Main Branch');
insert into accountmastertable values ('0001', '100200300', 'Asha Traders', 5000.00), ('0001', '100200301', 'Ravi Kumar', 0.00);
